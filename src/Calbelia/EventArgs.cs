/*
 * Carries one or two typed values with an event. The two-value form adds Value2 on top of the
 * one-value base, and both forms render their values through ToString.
 */
using System;

namespace Calbelia
{

    public class EventArgs<TValue> : EventArgs
    {

        #region Constructors

        public EventArgs(TValue value)
        {
            Value = value;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Format("{0}", Value);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public TValue Value
        {
            get;
            private set;
        }

        #endregion


    }


    public class EventArgs<TValue1, TValue2> : EventArgs<TValue1>
    {

        #region Constructors

        public EventArgs(TValue1 value1, TValue2 value2) : base(value1)
        {
            Value2 = value2;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Joins both values with a comma, so values 3 and "x" give "3, x".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1}", Value, Value2);
        }

        #endregion


        #region Properties

        public TValue2 Value2
        {
            get;
            private set;
        }

        #endregion

    }

}
