// Stand-in for the FreshMvvm package (not served here): builds a page for a page model, the page
// type named by PageModelMapper, and binds the two together.
using System;
using Xamarin.Forms;

namespace FreshMvvm
{
    public interface IFreshPageModelMapper
    {
        string GetPageTypeName(Type pageModelType);
    }

    /// <summary>
    /// The default naming: FooPageModel is shown by FooPage.
    /// </summary>
    public class FreshPageModelMapper : IFreshPageModelMapper
    {
        public string GetPageTypeName(Type pageModelType)
        {
            return pageModelType.FullName.Replace("PageModel", "Page");
        }
    }

    public static class FreshPageModelResolver
    {
        public static IFreshPageModelMapper PageModelMapper { get; set; } = new FreshPageModelMapper();

        public static Page ResolvePageModel<T>(object initData = null) where T : FreshBasePageModel
        {
            return ResolvePageModel(typeof(T), initData);
        }

        public static Page ResolvePageModel(Type pageModelType, object initData)
        {
            var pageModel = (FreshBasePageModel)FreshIOC.Container.Resolve(pageModelType);
            var pageTypeName = PageModelMapper.GetPageTypeName(pageModelType);
            var pageType = pageModelType.Assembly.GetType(pageTypeName) ?? Type.GetType(pageTypeName)
                ?? throw new InvalidOperationException("FreshPageModelResolver: no page type " + pageTypeName);
            var page = (Page)Activator.CreateInstance(pageType);

            pageModel.WireEvents(page);
            pageModel.CurrentPage = page;
            pageModel.CoreMethods = new PageModelCoreMethods(page);
            pageModel.Init(initData);
            page.BindingContext = pageModel;
            return page;
        }
    }
}
