/*
 * Hosts a Monaco editor page inside a WebView2 control and keeps its content in sync with the
 * two-way-bindable Text dependency property. On Loaded the control navigates to Monaco\index.html
 * under the app's base directory. When navigation completes, it pushes the current Text into the
 * editor and registers a script that posts the editor's full value back on every content change.
 * WPF-side changes reach the page through SetValueAsync, and page edits come back by setting Text.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using solroFen.Studio.Core.Contract.Extensions;
using FontFamily = System.Windows.Media.FontFamily;

namespace solroFen.Studio.Core.MonacoEditor
{
    public class IsModifiedChangedEventArgs : EventArgs
    {
        public bool IsModified { get; }

        public IsModifiedChangedEventArgs(bool isModified)
        {
            IsModified = isModified;
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public string Text { get; }
        
        public TextChangedEventArgs(string text)
        {
            Text = text;
        }
    }
    
    public delegate void IsModifiedChangedEventHandler(object sender, IsModifiedChangedEventArgs e);
    
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
    
    public partial class MonacoEditor : UserControl
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(MonacoEditor),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnTextPropertyChanged));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            // SetCurrentValue changes the value without replacing an existing binding with a local
            // value, so two-way binding keeps working after edits.
            set => SetCurrentValue(TextProperty, value);
        }

        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MonacoEditor editor && e.NewValue is string newText)
            {
                // The property-changed callback is synchronous and cannot await, so the script
                // call runs without being awaited.
                editor.SetValueAsync(newText).FireAndForget();
            }
        }
        
        public MonacoEditor()
        {
            InitializeComponent();
            Loaded += JsonEditor_Loaded;
            WebView.NavigationCompleted += WebView_NavigationCompleted;
        }

        private void JsonEditor_Loaded(object sender, RoutedEventArgs e)
        {
            WebView.Source = new System.Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Monaco\\index.html"));
        }

        private async void WebView_NavigationCompleted(object? sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            await WebView.EnsureCoreWebView2Async();
            
            // Initial Values after Loaded ==============
            if (Text is string initialText)
            {
                // Text may already hold a value before the page was ready, so it is pushed once
                // here after navigation.
                await SetValueAsync(initialText);
            }
            
            // Event binding ===============
            await WebView.ExecuteScriptAsync("editor.onDidChangeModelContent((e) => {chrome.webview.postMessage(editor.getValue());});");

            WebView.WebMessageReceived += WebView_WebMessageReceived;
            
            WebView.Focus();
            Keyboard.Focus(WebView);
        }
        
        private async Task SetValueAsync(string text)
        {
            await WebView.EnsureCoreWebView2Async();
            // Carriage returns are removed, so "a\r\nb" is sent as "a\nb". Serializing to JSON
            // turns the text into an escaped, quoted JavaScript string literal.
            var jsText = JsonSerializer.Serialize(text.Replace("\r",""));
            // setValue runs only when the text differs, so text that the page itself posted and
            // that comes back through Text does not loop.
            await WebView.ExecuteScriptAsync("var newValue = " + jsText + ";var oldValue = editor.getValue();if (newValue != oldValue) {editor.setValue(newValue);}");
        }

        private void WebView_WebMessageReceived(object? sender, Microsoft.Web.WebView2.Core.CoreWebView2WebMessageReceivedEventArgs e)
        {
            // The message carries the whole editor text. Setting Text starts
            // OnTextPropertyChanged, whose script then finds the values equal and does nothing.
            Text = e.TryGetWebMessageAsString();
        }
    }
}
