/*
 * Stand-in for the WPFMediaKit assembly, which no package registry here serves. It holds only the
 * MediaUriElement members that the 4032 view uses and hands the playback on to WPF's own
 * MediaElement, in manual mode so that Play and Stop act. MediaPosition and MediaDuration are
 * in 100-ns units, the same unit as TimeSpan ticks.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFMediaKit.DirectShow.Controls
{
    public class MediaUriElement : Decorator
    {
        private readonly MediaElement _player = new MediaElement
        {
            LoadedBehavior = MediaState.Manual,
            UnloadedBehavior = MediaState.Manual
        };

        public event RoutedEventHandler MediaOpened;

        public MediaUriElement()
        {
            Child = _player;
            _player.MediaOpened += (sender, e) =>
            {
                var handler = MediaOpened;
                if (handler != null)
                {
                    handler(this, e);
                }
            };
        }

        public Uri Source
        {
            get { return _player.Source; }
            set { _player.Source = value; }
        }

        public long MediaPosition
        {
            get { return _player.Position.Ticks; }
            set { _player.Position = TimeSpan.FromTicks(value); }
        }

        public long MediaDuration
        {
            get { return _player.NaturalDuration.HasTimeSpan ? _player.NaturalDuration.TimeSpan.Ticks : 0L; }
        }

        public void Play()
        {
            _player.Play();
        }

        public void Stop()
        {
            _player.Stop();
        }
    }
}
