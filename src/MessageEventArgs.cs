/*
 * Event data with a message text and two integers, a level and a threshold; the constructor sets
 * all three, and each can still be set afterward. Nothing here compares the level to the
 * threshold.
 */
using System;

namespace Lantedex.Utils
{
    public class MessageEventArgs : EventArgs
    {
        private string _message;
        private int _level;
        private int _threshold;

        public MessageEventArgs(string inMessage, int inLevel, int inThreshold)
        {
            Message = inMessage;
            Level = inLevel;
            Threshold = inThreshold;
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public int Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }
    }
}
