namespace ZenriDex.UI.Components.Settings.Recipes.Editor
{
    /// <summary>
    /// An item of a page's grid of settings: its cell, in the order of the page's items.
    /// </summary>
    public interface ISetting
    {
        int RowIndex { get; set; }

        int ColumnIndex { get; }

        int RowSpan { get; }

        int ColumnSpan { get; }
    }
}
