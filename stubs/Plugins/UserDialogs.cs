// Stand-in for Acr.UserDialogs (not served here): a dialog service with no screen. Alerts and loading text go to
// the host through UserDialogs.Host; a confirm waits for the host's answer (UserDialogs.Answer, default cancel).
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        IDisposable Alert(AlertConfig config);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        IDisposable Confirm(ConfirmConfig config);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
    }

    public enum MaskType { Black, Clear, Gradient, None }

    public class AlertConfig
    {
        public static string DefaultOkText { get; set; } = "Ok";
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = DefaultOkText;
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public Action<bool> OnAction { get; set; }
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();

        /// <summary>Host hook: (kind, text) for "alert", "confirm", "loading", "hideloading". Default prints <c>[kind] text</c>.</summary>
        public static Action<string, string> Host { get; set; } = (kind, text) => Console.WriteLine($"[{kind}] {text}");

        /// <summary>Host hook: the user's answer to a confirm, true = ok. Default: the user cancels.</summary>
        public static Func<ConfirmConfig, Task<bool>> Answer { get; set; } = c => Task.FromResult(false);

        /// <summary>Android passes its Activity; nothing to keep here.</summary>
        public static void Init(object activity)
        {
        }
    }

    class UserDialogsImpl : IUserDialogs
    {
        sealed class Nothing : IDisposable { public void Dispose() { } }

        static string Text(string title, string message) => string.IsNullOrEmpty(title) ? message : title + ": " + message;

        public IDisposable Alert(string message, string title = null, string okText = null)
            => Alert(new AlertConfig { Message = message, Title = title, OkText = okText ?? AlertConfig.DefaultOkText });

        public IDisposable Alert(AlertConfig config)
        {
            UserDialogs.Host?.Invoke("alert", Text(config.Title, config.Message));
            // Disposing the returned object does nothing, whereas in Acr.UserDialogs disposing it
            // closes the open dialog.
            return new Nothing();
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            Alert(message, title, okText);
            // The task is finished at once and cancelToken is ignored; Acr.UserDialogs completes
            // it only when the user taps the OK button.
            return Task.CompletedTask;
        }

        public IDisposable Confirm(ConfirmConfig config)
        {
            Ask(config);
            return new Nothing();
        }

        async void Ask(ConfirmConfig config)
        {
            UserDialogs.Host?.Invoke("confirm", $"{Text(config.Title, config.Message)} (ok={config.OkText} / cancel={config.CancelText})");
            var ok = await UserDialogs.Answer(config);
            if (config.OnAction != null)
                Device.BeginInvokeOnMainThread(() => config.OnAction(ok));
        }

        /// <summary>
        /// maskType is dropped; only the title reaches the host.
        /// </summary>
        public void ShowLoading(string title = null, MaskType? maskType = null) => UserDialogs.Host?.Invoke("loading", title);

        public void HideLoading() => UserDialogs.Host?.Invoke("hideloading", "");
    }
}
