/*
 * Wraps a page count and calls PropertyIsChanged on every set, even when the new value equals the
 * old one.
 */
using Ralsaza.Common.Setup.Controller;

namespace Ralsaza.Common.Setup
{
    public class PageData : PropertyChangedHelper
    {
        private int _pageCount;

        public int PageCount
        {
            get { return _pageCount; }
            set { 
                _pageCount = value;
                PropertyIsChanged(nameof(PageCount));
            }
        }
    }
}
