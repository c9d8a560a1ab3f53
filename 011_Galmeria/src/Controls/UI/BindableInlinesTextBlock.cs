/*
 * Lets a TextBlock's content be set through data binding: a dependency property holds a list of
 * Inline objects, and its change callback replaces the block's Inlines with that list's elements.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Galmeria.Controls.UI {
    public class BindableInlinesTextBlock : TextBlock {
        // Bindable Inlines for TextBlock control
        public static readonly DependencyProperty InlineCollectionProperty = DependencyProperty.Register(
        "InlineCollection", typeof(List<Inline>), typeof(BindableInlinesTextBlock),
        new UIPropertyMetadata(OnInlineCollectionChanged));

        // Get or set text formatted/highlighted.
        public List<Inline> InlineCollection {
            get { return (List<Inline>)GetValue(InlineCollectionProperty); }
            set { SetValue(InlineCollectionProperty, value); }
        }

        private static void OnInlineCollectionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            BindableInlinesTextBlock textBlock = sender as BindableInlinesTextBlock;
            if (textBlock != null) {
                List<Inline> inlines = e.NewValue as List<Inline>;
                // A null value, or one that isn't a List<Inline>, leaves the current inlines
                // untouched, so clearing needs an empty list rather than null.
                if (inlines != null) {
                    // Clearing first stops the new inlines being appended after the old ones.
                    textBlock.Inlines.Clear();
                    textBlock.Inlines.AddRange(inlines.ToList<Inline>());
                }
            }
        }
    }
}
