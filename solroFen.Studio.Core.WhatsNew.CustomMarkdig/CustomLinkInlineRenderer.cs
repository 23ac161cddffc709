using Markdig.Renderers;
using Markdig.Renderers.Wpf.Inlines;
using Markdig.Syntax.Inlines;
using System;

namespace solroFen.Studio.Core.WhatsNew.CustomMarkdig
{
    /// <summary>
    /// Renders links and images like the stock renderer, but first resolves a relative url against
    /// the folder the markdown came from, so that images and linked files beside it are found.
    /// </summary>
    public class CustomLinkInlineRenderer : LinkInlineRenderer
    {
        private readonly string _linkpath;

        public CustomLinkInlineRenderer(string linkpath)
        {
            _linkpath = linkpath;
        }

        protected override void Write(WpfRenderer renderer, LinkInline link)
        {
            link.Url = ResolveUrl(_linkpath, link.Url);
            base.Write(renderer, link);
        }

        /// <summary>
        /// An absolute url, an anchor (#...) or an empty one stays as it is; a relative one becomes an
        /// absolute uri below <paramref name="linkpath"/> (for example "img/new.png" below
        /// "C:\Notes" gives "file:///C:/Notes/img/new.png").
        /// </summary>
        private static string? ResolveUrl(string linkpath, string? url)
        {
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(linkpath) || url.StartsWith("#")
                || Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                return url;
            }

            // A trailing separator makes the last part of the path count as a folder.
            var folder = linkpath.EndsWith("/") || linkpath.EndsWith("\\") ? linkpath : linkpath + "/";
            if (Uri.TryCreate(folder, UriKind.Absolute, out var baseUri) && Uri.TryCreate(baseUri, url, out var resolved))
            {
                return resolved.AbsoluteUri;
            }

            return url;
        }
    }
}
