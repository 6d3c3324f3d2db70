/*
 * Handles only the menu named "Main" and hands it to a private step that adds no items and
 * completes at once.
 */
using System.Threading.Tasks;
using Ixtetor.Galralin.UI.Navigation;

namespace Ixtetor.Galralin.FermionTheme.Management.Blazor.Menus
{
    public class FermionThemeManagementMenuContributor : IMenuContributor
    {
        public async Task ConfigureMenuAsync(MenuConfigurationContext context)
        {
            // Any other menu name is skipped, leaving that menu unchanged.
            if (context.Menu.Name == "Main")
            {               
                await ConfigureMainMenuAsync(context);
            }
        }

        private Task ConfigureMainMenuAsync(MenuConfigurationContext context)
        {               
            return Task.CompletedTask;
        }
    }
}
