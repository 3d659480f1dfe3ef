/*
 * Shows a credit entry for one library, with its title, its author and two link buttons from the
 * control template. OnApplyTemplate finds the buttons by name. Each click passes the text of
 * Website or License to Process.Start.
 */
namespace ZenriDex.UI.Controls
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;

    public class LibraryDisplay : UserControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(LibraryDisplay),
            new PropertyMetadata(null));

        public static readonly DependencyProperty AuthorProperty = DependencyProperty.Register(nameof(Author), typeof(string), typeof(LibraryDisplay),
            new PropertyMetadata(null));

        public static readonly DependencyProperty LicenseProperty = DependencyProperty.Register(nameof(License), typeof(Uri), typeof(LibraryDisplay),
            new PropertyMetadata(null));

        public static readonly DependencyProperty WebsiteProperty = DependencyProperty.Register(nameof(Website), typeof(Uri), typeof(LibraryDisplay),
            new PropertyMetadata(null));

        /// <summary>
        /// These names must match the x:Name values of the button parts in the control's template.
        /// </summary>
        private const string WebsiteButton = "WebsiteButton";

        private const string LicenseButton = "LicenseButton";

        public Uri Website
        {
            get => (Uri)GetValue(WebsiteProperty);
            set => SetValue(WebsiteProperty, value);
        }

        public Uri License
        {
            get => (Uri)GetValue(LicenseProperty);
            set => SetValue(LicenseProperty, value);
        }

        public string Author
        {
            get => (string)GetValue(AuthorProperty);
            set => SetValue(AuthorProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var websiteButton = (Button)GetTemplateChild(WebsiteButton);
            // The URI is read when the button is clicked, not when the handler is attached, so
            // later changes to Website or License are honoured.
            websiteButton.Click += (sender, args) => { Process.Start(Website.ToString()); };

            var licenseButton = (Button)GetTemplateChild(LicenseButton);
            licenseButton.Click += (sender, args) => { Process.Start(License.ToString()); };
        }
    }
}
