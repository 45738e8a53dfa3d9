/*
 * Event data that carries one exception, set by the constructor and replaceable later through its
 * property.
 */
using System;

namespace Lantedex.Utils
{
    public class ExceptionEventArgs : EventArgs
    {
        private Exception _exception;

        public ExceptionEventArgs(Exception ex)
        {
            this.Exception = ex;
        }

        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }
    }
}
