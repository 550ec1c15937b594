// Stand-in for the phone: starts new App() on a main loop, prints the page shown as text (labels, images by source,
// numbered buttons and tappable items, grid rows, list items) and carries out taps and the back button.
using System.Collections.Concurrent;
using System.Text;
using lorrifen;
using Syncfusion.SfDataGrid.XForms;
using Xamarin.Forms;

/// <summary>
/// Drives the app from a main loop: the constructor, Run, Tap and Back each return only once posted
/// continuations and async void work are done. Render prints the current Shell page and records one
/// action for each number it prints, in print order, so Tap(n) runs the nth action of the latest
/// Render.
/// </summary>
public sealed class Phone
{
    readonly MainLoop loop = new();
    readonly List<Action> taps = new();

    public Phone() => loop.Run(() => new App().MainPage.SendAppearing());

    public Page Page => Shell.Current.CurrentPage;

    // Runs on the main loop until the work it starts, awaited or not, is done.
    public void Run(Action action) => loop.Run(action);

    public bool Tap(int number)
    {
        if (number < 1 || number > taps.Count)
            return false;
        Run(taps[number - 1]);
        return true;
    }

    public void Back() => Run(() => Shell.Current.SendBackButtonPressed());

    public string Render()
    {
        taps.Clear();
        var text = new StringBuilder($"== {Page.Title} ==\n");
        Write(Page, text, "");
        return text.ToString();
    }

    int Number(Action tap)
    {
        taps.Add(tap);
        return taps.Count;
    }

    string Line(Element element)
    {
        var text = new StringBuilder();
        Write(element, text, "");
        return string.Join(" ", text.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
    }

    void Write(Element element, StringBuilder text, string indent)
    {
        if (element is GestureRecognizer || element is VisualElement { IsVisible: false })
            return;
        if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } tap)
        {
            text.AppendLine($"{indent}[{Number(() => tap.Command?.Execute(tap.CommandParameter))}]");
            indent += "    ";
        }
        switch (element)
        {
            case Label label:
                text.AppendLine(indent + label.Text);
                return;
            case Image image:
                text.AppendLine($"{indent}image {image.Source}");
                return;
            case Button button:
                text.AppendLine($"{indent}[{Number(() => button.Command?.Execute(button.CommandParameter))}] {button.Text}");
                return;
            case RefreshView refresh:
                text.AppendLine($"{indent}[{Number(() => refresh.IsRefreshing = true)}] pull to refresh");
                break;
            case Grid grid:
                foreach (var row in grid.Children.GroupBy(Grid.GetRow))
                    text.AppendLine(indent + string.Join(" | ", row.Select(Line).Where(cell => cell.Length > 0)));
                return;
            case SfDataGrid dataGrid:
                var style = (DataGridStyle)dataGrid.GetValue(SfDataGrid.GridStyleProperty);
                text.AppendLine(indent + string.Join(" | ", dataGrid.Columns.Select(column =>
                    $"[{Number(() => dataGrid.SortByColumn(column))}] {column.HeaderText}"
                    + (column != dataGrid.SortColumn ? "" : $" ({(dataGrid.SortDescending ? style?.SortDescendingIcon : style?.SortAscendingIcon)})"))));
                foreach (var row in dataGrid.Rows)
                    text.AppendLine(indent + string.Join(" | ", dataGrid.Columns.Select(column =>
                        column is GridTemplateColumn cell ? Line(dataGrid.CreateCell(row, cell)) : $"{column.GetCellValue(row)}")));
                return;
        }
        foreach (var child in element.LogicalChildren)
            Write(child, text, indent);
    }

    // The phone's main thread: runs what async code posts back to it, and counts the async void work still going.
    sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new();
        int pending;

        public override void Post(SendOrPostCallback callback, object? state) => queue.Add(() => callback(state));

        public override void OperationStarted() => Interlocked.Increment(ref pending);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref pending);
            queue.Add(() => { });
        }

        public void Run(Action action)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
                while (Volatile.Read(ref pending) > 0 || queue.Count > 0)
                    queue.Take()();
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
