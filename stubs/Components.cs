// Stand-in for the Galralin framework's Blazor component base, UI messages, configuration cache
// reset and submit button; messages go to the host's log.
using Ixtetor.Galralin.AspNetCore.Components.Messages;
using Ixtetor.Galralin.AspNetCore.Components.Web.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;

namespace Ixtetor.Galralin.AspNetCore.Components
{
    public class GalralinComponentBase : ComponentBase
    {
        [Inject]
        protected IUiNotificationService Notify { get; set; } = default!;

        [Inject]
        private IUiMessageService Messages { get; set; } = default!;

        protected virtual Task HandleErrorAsync(Exception exception)
        {
            return Messages.Error(exception.Message);
        }
    }

    public interface IUiNotificationService
    {
        Task Success(string message);
    }

    /// <summary>
    /// Writes notifications, error messages and cache resets to the log; the stand-in host keeps
    /// no application configuration cache of its own.
    /// </summary>
    public class LoggingUiServices(ILogger<LoggingUiServices> logger)
        : IUiNotificationService, IUiMessageService, ICurrentApplicationConfigurationCacheResetService
    {
        public Task Success(string message)
        {
            logger.LogInformation("{Message}", message);
            return Task.CompletedTask;
        }

        public Task Error(string message)
        {
            logger.LogError("{Message}", message);
            return Task.CompletedTask;
        }

        public Task ResetAsync()
        {
            logger.LogInformation("Application configuration cache reset");
            return Task.CompletedTask;
        }
    }
}

namespace Ixtetor.Galralin.AspNetCore.Components.Messages
{
    public interface IUiMessageService
    {
        Task Error(string message);
    }
}

namespace Ixtetor.Galralin.AspNetCore.Components.Web.Configuration
{
    public interface ICurrentApplicationConfigurationCacheResetService
    {
        Task ResetAsync();
    }
}

namespace Ixtetor.Galralin.BlazoriseUI.Components
{
    /// <summary>
    /// A Save button that runs Clicked; it does not post the form, so the page does not reload.
    /// </summary>
    public class SubmitButton : ComponentBase
    {
        [Parameter]
        public string? Form { get; set; }

        [Parameter]
        public EventCallback Clicked { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "form", Form);
            builder.AddAttribute(3, "onclick", Clicked);
            builder.AddContent(4, "Save");
            builder.CloseElement();
        }
    }
}
