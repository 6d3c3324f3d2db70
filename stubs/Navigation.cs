// Stand-in for the Galralin framework's navigation and router options.
using System.Reflection;

namespace Ixtetor.Galralin.UI.Navigation
{
    public class GalralinNavigationOptions
    {
        public List<IMenuContributor> MenuContributors { get; } = [];
    }

    public interface IMenuContributor
    {
        Task ConfigureMenuAsync(MenuConfigurationContext context);
    }

    public class MenuConfigurationContext(ApplicationMenu menu)
    {
        public ApplicationMenu Menu { get; } = menu;
    }

    public class ApplicationMenu(string name)
    {
        public string Name { get; } = name;
    }
}

namespace Ixtetor.Galralin.AspNetCore.Components.Web.Theming.Routing
{
    public class GalralinRouterOptions
    {
        public List<Assembly> AdditionalAssemblies { get; } = [];
    }
}
