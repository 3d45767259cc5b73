/*
 * Event data that NotificationHandler casts incoming notification events to and routes on by
 * JenisTindakLanjut.
 */
using System;

namespace evvovel.classes.notification
{
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string JenisTindakLanjut { get; set; }
        public int IdTindakLanjut { get; set; }
    }
}
