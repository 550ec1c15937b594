// Stand-in for Syncfusion.SfDataGrid.XForms, a paid-licence package that NuGet does not serve here: the grid's called members.
// Rows are the items; a text column reads its MappingName from the item; a template column makes its cell from its template.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfDataGrid.XForms;

public enum ColumnSizer { None, Star }
public enum GridLinesVisibility { Horizontal, Both }

public class SfDataGrid : View
{
    /// <summary>
    /// Rows is rebuilt only when ItemsSource is replaced or a sort is requested. Adds to an
    /// ObservableCollection already set are not picked up, whereas the Syncfusion grid follows
    /// collection changes.
    /// </summary>
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(object), typeof(SfDataGrid),
        propertyChanged: (bindable, oldValue, newValue) => ((SfDataGrid)bindable).Sort());
    public static readonly BindableProperty AutoGenerateColumnsProperty = BindableProperty.Create("AutoGenerateColumns", typeof(bool), typeof(SfDataGrid), true);
    public static readonly BindableProperty AllowSortingProperty = BindableProperty.Create("AllowSorting", typeof(bool), typeof(SfDataGrid));
    public static readonly BindableProperty ColumnSizerProperty = BindableProperty.Create("ColumnSizer", typeof(ColumnSizer), typeof(SfDataGrid));
    public static readonly BindableProperty FrozenColumnsCountProperty = BindableProperty.Create("FrozenColumnsCount", typeof(int), typeof(SfDataGrid));
    public static readonly BindableProperty RowHeightProperty = BindableProperty.Create("RowHeight", typeof(double), typeof(SfDataGrid), 50d);
    public static readonly BindableProperty HeaderRowHeightProperty = BindableProperty.Create("HeaderRowHeight", typeof(double), typeof(SfDataGrid), 50d);
    public static readonly BindableProperty GridStyleProperty = BindableProperty.Create("GridStyle", typeof(DataGridStyle), typeof(SfDataGrid));

    public List<GridColumn> Columns { get; } = new List<GridColumn>();
    public IReadOnlyList<object> Rows { get; private set; } = new List<object>();
    public GridColumn SortColumn { get; private set; }
    public bool SortDescending { get; private set; }

    // A tap on a column's header: sorts by it, the second tap the other way round.
    public void SortByColumn(GridColumn column)
    {
        if (!(bool)GetValue(AllowSortingProperty))
            return;
        SortDescending = column == SortColumn && !SortDescending;
        SortColumn = column;
        Sort();
    }

    public View CreateCell(object row, GridTemplateColumn column)
    {
        var cell = (View)column.CellTemplate.CreateContent();
        cell.BindingContext = row;
        cell.Parent = this;
        return cell;
    }

    void Sort()
    {
        var rows = ((IEnumerable)GetValue(ItemsSourceProperty))?.Cast<object>() ?? Enumerable.Empty<object>();
        if (SortColumn != null)
            rows = SortDescending ? rows.OrderByDescending(SortColumn.GetCellValue) : rows.OrderBy(SortColumn.GetCellValue);
        Rows = rows.ToList();
    }
}

public class GridColumn : BindableObject
{
    public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create("HeaderText", typeof(string), typeof(GridColumn));
    public static readonly BindableProperty MappingNameProperty = BindableProperty.Create("MappingName", typeof(string), typeof(GridColumn));
    public static readonly BindableProperty HeaderCellTextSizeProperty = BindableProperty.Create("HeaderCellTextSize", typeof(double), typeof(GridColumn), 14d);
    public static readonly BindableProperty HeaderFontAttributeProperty = BindableProperty.Create("HeaderFontAttribute", typeof(FontAttributes), typeof(GridColumn));

    public string HeaderText => (string)GetValue(HeaderTextProperty);

    /// <summary>
    /// Only a direct property named by MappingName is read, so a dotted name such as Customer.Name
    /// gives null. The Syncfusion grid resolves such complex paths.
    /// </summary>
    public object GetCellValue(object row) => row.GetType().GetProperty((string)GetValue(MappingNameProperty))?.GetValue(row);
}

public class GridTextColumn : GridColumn { }

public class GridTemplateColumn : GridColumn
{
    public DataTemplate CellTemplate { get; set; }
}

public class DataGridStyle : BindableObject
{
    public static readonly BindableProperty AlternatingRowColorProperty = BindableProperty.Create("AlternatingRowColor", typeof(Color), typeof(DataGridStyle));
    public static readonly BindableProperty GridLinesVisibilityProperty = BindableProperty.Create("GridLinesVisibility", typeof(GridLinesVisibility), typeof(DataGridStyle));
    public static readonly BindableProperty HeaderForegroundColorProperty = BindableProperty.Create("HeaderForegroundColor", typeof(Color), typeof(DataGridStyle));

    public Color HeaderBackgroundColor { get; set; }
    public ImageSource SortAscendingIcon { get; set; }
    public ImageSource SortDescendingIcon { get; set; }
}

public class DefaultStyle : DataGridStyle { }
