using System;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig
{
    /// <summary>
    /// Runs a piece of UI work and reports an exception from it in a message box instead of
    /// letting it end the event handler.
    /// </summary>
    public class ExceptionSwallower
    {
        private readonly Form _owner;

        public ExceptionSwallower()
        {
        }

        public ExceptionSwallower(Form owner)
        {
            _owner = owner;
        }

        public void DoWork(string errorMessage, Action work)
        {
            try
            {
                work();
            }
            catch (Exception e)
            {
                MessageBox.Show(_owner, e.Message, errorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
