/*
 * Represents one selectable option as a DependencyObject with four registered properties: display
 * name, selected flag, extra flag and configurable-option kind. Each constructor fills these from
 * different inputs: explicit values, a name alone, or a task plus a description set. The task
 * constructor looks up the name by task id and derives the configurable kind from the task's class
 * string.
 */
using System;
using System.Windows;
using Task = FenleRix.Models.Assignments.Task;
using Descriptions = FenleRix.Models.Common.Description.Descriptions;

namespace FenleRix.Util
{
	public class HandlerOption : DependencyObject
	{
		public static readonly DependencyProperty DisplayNameProperty =
		DependencyProperty.Register("DisplayName", typeof(string), typeof(HandlerOption), new PropertyMetadata(String.Empty));
		public static readonly DependencyProperty IsSelectedProperty =
		DependencyProperty.Register("IsSelected", typeof(Boolean), typeof(HandlerOption), new PropertyMetadata(false));
		public static readonly DependencyProperty IsExtraProperty =
		DependencyProperty.Register("IsExtra", typeof(Boolean), typeof(HandlerOption), new PropertyMetadata(false));
		public static readonly DependencyProperty ConfigurableOptionProperty =
		DependencyProperty.Register("ConfigurableOption", typeof(ConfigurableOptions), typeof(HandlerOption), new PropertyMetadata(ConfigurableOptions.None));

		/// <summary>
		/// Only the task-based constructor sets this, so the other constructors leave it null.
		/// </summary>
		private Task _task;

		public Task AssociatedTask => _task;

		public String DisplayName
		{
			get
			{
				return (String)GetValue(DisplayNameProperty);
			}
			set
			{
				SetValue(DisplayNameProperty, value);
			}
		}

		public Boolean IsSelected
		{
			get
			{
				return (Boolean)GetValue(IsSelectedProperty);
			}
			set
			{
				SetValue(IsSelectedProperty, value);
			}
		}

		public Boolean IsExtra
		{
			get
			{
				return (Boolean)GetValue(IsExtraProperty);
			}
			set
			{
				SetValue(IsExtraProperty, value);
			}
		}

		public ConfigurableOptions ConfigurableOption
		{
			get
			{
				return (ConfigurableOptions)GetValue(ConfigurableOptionProperty);
			}
			set
			{
				SetValue(ConfigurableOptionProperty, value);
			}
		}

		public HandlerOption(String name, Boolean extra, ConfigurableOptions confOpt)
		{
			DisplayName = name;
			IsExtra = extra;
			ConfigurableOption = confOpt;
		}

		/// <summary>
		/// IsSelected, IsExtra and ConfigurableOption keep their metadata defaults: false, false
		/// and None.
		/// </summary>
		public HandlerOption(String name)
		{
			DisplayName = name;
		}

		public HandlerOption(Task task, Descriptions descs, Boolean extra)
		{
			_task = task;
			// The first description whose TaskId matches wins, and the loop stops there.
			foreach (var item in descs.TaskDescriptions)
			{
				if (item.TaskId == task.TaskId)
				{
					DisplayName = item.Description;
					break;
				}
			}
			// DisplayName starts as String.Empty from its metadata, so this catches both no match
			// and a match whose description is empty.
			if (String.Empty == DisplayName)
			{
				DisplayName = $"(Missing Description {task.TaskIdAsHexString})";
			}
			// A null Configure counts as false. For example, Configure true with class
			// "filelauncher" gives FileLaunch, while an unlisted class gives None; the comparisons
			// are case-sensitive.
			if (task.TaskParameters.Configure != null && task.TaskParameters.Configure.Value)
			{
				ConfigurableOption = task.TaskClass.Equals("virtualkey") ? ConfigurableOptions.KeySelect :
					task.TaskClass.Equals("folderlauncher") ? ConfigurableOptions.FolderLaunch :
					task.TaskClass.Equals("filelauncher") ? ConfigurableOptions.FileLaunch :
					task.TaskClass.Equals("openwebpage") ? ConfigurableOptions.WebLaunch : ConfigurableOptions.None;
			}
			else
			{
				ConfigurableOption = ConfigurableOptions.None;
			}
			IsExtra = extra;
		}
	}
}
