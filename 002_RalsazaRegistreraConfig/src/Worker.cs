using System;

namespace Ralsaza.RegistreraConfig
{
    /// <summary>
    /// The callbacks of a piece of work: what runs when it completes and what handles its error.
    /// </summary>
    public class Worker
    {
        public delegate void EntryFunction();

        public delegate void ErrorHandler(Exception e);
    }
}
