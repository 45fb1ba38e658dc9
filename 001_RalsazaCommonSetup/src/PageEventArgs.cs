/*
 * Event arguments carrying the page that PageHandler's navigation has just made current.
 */
using Ralsaza.Common.Setup.Views;
using System;

namespace Ralsaza.Common.Setup
{
    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(IPage page)
        {
            Page = page;
        }

        public IPage Page { get; set; }
    }
}
