/*
 * Markdown renderer for WPF that puts a link renderer built from the given path ahead of the stock
 * renderers, then swaps the stock table renderer for a custom one.
 */
using Markdig.Renderers;
using System.Linq;

namespace solroFen.Studio.Core.WhatsNew.CustomMarkdig
{
    public class CustomWpfRenderer : WpfRenderer
    {
        private readonly string _linkpath;
        public CustomWpfRenderer(string linkpath)
        {
            _linkpath = linkpath;
        }
        protected override void LoadRenderers()
        {
            // Added before the defaults so it is found before the stock link renderer.
            ObjectRenderers.Add(new CustomLinkInlineRenderer(_linkpath));
            base.LoadRenderers();

            // Ersetze Table Renderer
            var tableRenderer = ObjectRenderers.FirstOrDefault(r => r is Markdig.Renderers.Wpf.Extensions.TableRenderer);
            // If no stock table renderer is found, no custom one is added.
            if (tableRenderer != null)
            {
                ObjectRenderers.Remove(tableRenderer);
                ObjectRenderers.Add(new CustomTableRenderer());
            }
        }
    }
}
