using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Picks a DataTemplate from the resources of an element by the key that a provider names
    /// for each item.
    /// </summary>
    public class BaseDataTemplateSelector : DataTemplateSelector
    {
        private ITemplateResourceNameProvider provider;
        private FrameworkElement resourceOwner;
        private bool searchParents;

        /// <summary>
        /// With searchParents the key is looked up from resourceOwner up through its parents and the
        /// application; otherwise only in resourceOwner.Resources.
        /// </summary>
        public BaseDataTemplateSelector(ITemplateResourceNameProvider provider, FrameworkElement resourceOwner, bool searchParents)
        {
            this.provider = provider;
            this.resourceOwner = resourceOwner;
            this.searchParents = searchParents;
        }

        /// <summary>
        /// Returns null when the provider names no key or the key is not a DataTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            string key = provider.GetTemplateResourceName(item);
            if (string.IsNullOrEmpty(key))
                return null;
            object resource = searchParents ? resourceOwner.TryFindResource(key) : resourceOwner.Resources[key];
            return resource as DataTemplate;
        }
    }
}
