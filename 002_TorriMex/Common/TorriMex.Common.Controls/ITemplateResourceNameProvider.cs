namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Names the resource key of the DataTemplate to use for a data item.
    /// </summary>
    public interface ITemplateResourceNameProvider
    {
        string GetTemplateResourceName(object item);
    }
}
