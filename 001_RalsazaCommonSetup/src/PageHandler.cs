/*
 * Keeps one static, ordered list of installer pages and a zero-based current position, and shows
 * pages by setting the installer view model's PageContent. The add methods ignore a page whose
 * type is already present, give the page's controller an Id and the single shared PageData, and
 * keep PageCount equal to the list size. Next and Previous move the position and then raise
 * PageIsChanged. Removals shift the position back through MoveBackForRemoval, and GetWixProperties
 * gathers WixParameters from every page's view model by reflection.
 */
using Ralsaza.Common.Setup.Controller;
using Ralsaza.Common.Setup.Views;
using Ralsaza.Common.Setup.Helpers;
using Ralsaza.Common.Setup.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ralsaza.Common.Setup.Wix;


#nullable enable
namespace Ralsaza.Common.Setup
{
    public static class PageHandler
    {
        /// <summary>
        /// Null until the first Add or AddAfter; members that read it through ?. treat that case as
        /// an empty list.
        /// </summary>
        private static IList<IPage>? _views;
        /// <summary>
        /// This one instance goes to every page's controller, so all pages see the same PageCount.
        /// </summary>
        private static readonly PageData _pageData = new PageData();
        private static int _index =  0;
        public static InstallViewModel GetInstallerViewModel
        {
            get{return DIHelper.Container.GetInstance<InstallViewModel>();}
        
        }
        public  static IPage PageContent {
            get { return (IPage)GetInstallerViewModel.PageContent; }
        }
       
        public static int PageCount
        {
            get { var count = _views?.Count();
                return count is null ? 0 : (int)count; }
        }
        public static int PageNumber 
        { 
            get { return (_index + 1);}
        }
        public static event EventHandler<PageEventArgs>? PageIsChanged;
        public static void Add(IPage page)
        {
            // Duplicates are judged by runtime type, so a second instance of a page class that is
            // already present is ignored.
            if (PageExists(page)) return;
            if (_views == null) {_views = new List<IPage>(); }                            
            _views.Add(page);
            // Id is the count after adding, so pages added in order get 1, 2, 3, which matches
            // GetPageById's one-based lookup.
            page.InstallPageController.Id = PageCount;
            page.InstallPageController.PageData = _pageData;
            _pageData.PageCount = _views.Count;
        }
        public static void AddAfter(IPage page)
        {
            if (PageExists(page)) return;
            if (_views == null) { _views = new List<IPage>(); }
            // With an empty list, Current returns null and IndexOf gives -1, so the page goes in
            // at position 0.
            int index = GetPageIndex(Current()) ;
            if (index < _views.Count()) {
                // The new page lands after the current one, so _index still points at the same
                // page and needs no change.
                _views.Insert(index + 1, page);            
            }
            else {
                _views.Add(page);
            }            
            // Id is the new count, not the position: inserting after the first of 3 pages gives Id
            // 4 to a page that sits second.
            page.InstallPageController.Id = PageCount;
            page.InstallPageController.PageData = _pageData;
            _pageData.PageCount = _views.Count;
        }
        public static void AddAfter<T>(IPage page)
        {
            if (PageExists(page)) return;
            if (_views == null) { _views = new List<IPage>(); }
            IPage? pageOfType = (IPage?)GetPageByType<T>();
            // Nothing is added when no page of type T is in the list.
            if(pageOfType is null) return;
            var index = GetPageIndex(pageOfType);
            if (index < _views.Count())
            {
                _views.Insert(index + 1, page);
                // A page inserted before the current one moves the current page up by one.
                if (index < _index) _index++;
            }
            else
            {
                _views.Add(page);
            }
            page.InstallPageController.Id = PageCount;
            page.InstallPageController.PageData = _pageData;
            _pageData.PageCount = _views.Count;
        }
        public static IPage? Current()
        {
            // An empty list has no current page, so null is returned before any indexing.
            if(_views.Count==0) return null;
            return _views[_index];
        }
        public static IPage? GetPageById(int Id)
        {
            // Ids are one-based, as Add gives them; 0 and ids beyond the count return null.
            if (_views.Count < Id| Id <= 0) return null;
            return _views[Id - 1];
        }
        public static IPage? GetPageByName(string name)
        {
            // Matches the page class's simple name case-insensitively through ToLower, and the
            // first match wins.
            return _views?.FirstOrDefault(p => p.GetType().Name.ToLower() == name.ToLower());
        }
        public static T? GetPageByType<T>()
        {
            return (T?)_views?.FirstOrDefault(p => p.GetType() == typeof(T));
        }
        public static int GetPageIndex(IPage page)
        {
            return _views?.IndexOf(page) ?? -1;
        }
        public static IEnumerable<WixParameters> GetWixProperties(bool removeDoNotUse=true)
        {
            List<WixParameters> wixProperties = new List<WixParameters>();
            foreach(var page in _views)
            {
                if (page.ViewModel != null)
                {
                    
                    // Every public property of type WixParameters on the view model adds its
                    // value.
                    page.ViewModel.GetType().GetProperties().Where(p => p.PropertyType== typeof(WixParameters)).ToList().ForEach(p =>
                    {
                        wixProperties.Add((WixParameters)p.GetValue(page.ViewModel));
                    });
                    // A view model may also expose a property named GetWixProperties; its value is
                    // cast to List<WixParameters> and appended whole.
                    PropertyInfo? methodProperty = page.ViewModel.GetType().GetProperty("GetWixProperties");
                    if(methodProperty != null)
                    {
                        wixProperties.AddRange((List<WixParameters>)methodProperty.GetValue(page.ViewModel));
                    }
                }
            }
            // Duplicates by group name, Name and Value are dropped through WixParametersComparer,
            // and the filtering runs lazily when the result is enumerated.
            if (removeDoNotUse) return wixProperties.Where(p => !p.DoNotUse).Distinct(new WixParametersComparer());
            return wixProperties.Distinct(new WixParametersComparer());
        }
        public static void Next()
        {
            // Stops on the last page: with 3 pages and _index 2, nothing changes and no event is
            // raised.
            if (_index + 1 >= _views.Count) return;
            // _index is advanced before indexing, so both PageContent and the event get the new
            // page; the event's sender is null.
            DIHelper.Container.GetInstance<InstallViewModel>().PageContent = _views[_index+=1];
            PageIsChanged?.Invoke(null, new PageEventArgs(_views[_index]));
        }
        public static bool PageExists(IPage page)
        {
            return _views?.Any(p=>p.GetType() == page.GetType()) ?? false;
        }
        public static bool PageExists<T>()
        {
            return  _views?.Any(p => p.GetType() == typeof(T))  ?? false;
        }
        public static void Previous()
        {
            if (_index == 0) return;
            DIHelper.Container.GetInstance<InstallViewModel>().PageContent = _views[_index-=1];
            PageIsChanged?.Invoke(null, new PageEventArgs(_views[_index]));
        }
        public static void RemovePage(IPage page)
        {
            if(PageExists(page))
            {
                // The position is adjusted first because MoveBackForRemoval compares against the
                // count while the page is still in the list.
                MoveBackForRemoval(GetPageIndex(page));
                _views.Remove(page);
                _pageData.PageCount = _views.Count;
            }
        }
        public static void RemovePage<T>()
        {
            if(_views == null)return;
            // Removes every page of type T, unlike RemovePage(page), which removes one instance;
            // _index is moved back as in RemovePage(page).
            MoveBackForRemoval(_views.ToList().FindIndex(p => p.GetType() == typeof(T)));
            _views = _views.Where(p => p.GetType() != typeof(T)).ToList();
            _pageData.PageCount= _views.Count;
        }
        /// <summary>
        /// A page removed before the current one, or any page removed while the last is current,
        /// moves the current position back by one.
        /// </summary>
        private static void MoveBackForRemoval(int index)
        {
            // Example with 4 pages and _index 2: removing index 0 gives 1, and removing index 3
            // keeps 2. With _index 3, removing index 1 gives 2. The _index > 0 test keeps it from
            // going below zero.
            if (index > -1 && (index < _index || _index == _views.Count - 1) && _index > 0) _index--;
        }
        /// <summary>
        /// Compares and hashes WixParameters by group name, Name and Value, for GetWixProperties'
        /// Distinct.
        /// </summary>
        public sealed class WixParametersComparer : IEqualityComparer<WixParameters>
        {

            public bool Equals(WixParameters x, WixParameters y)
            {
                if (object.ReferenceEquals(x, y))
                    return true;
                if (x == null || y == null)
                    return false;
                // The group name is read by reflection from the non-public _groupName field and
                // compared as strings through ToString.
                var groupNameX = typeof(WixParameters).GetField("_groupName", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(x);
                var groupNameY = typeof(WixParameters).GetField("_groupName", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(y);

                return groupNameX.ToString() == groupNameY.ToString()
                    && x.Name == y.Name
                    && x.Value == y.Value;
            }

            public int GetHashCode(WixParameters obj)
            {
                if (obj == null) return 0;
                int hashName = obj.Name == null ? 0 : obj.Name.GetHashCode();
                // XOR of the three field hashes, so objects that Equals treats as equal hash
                // alike; a null object hashes to 0.
                int hashGroupName = typeof(WixParameters).GetField("_groupName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj).ToString().GetHashCode();
                int hashValue = obj.Value.GetHashCode();
                return hashName ^ hashValue ^ hashGroupName;
            }
        }
    }
}
