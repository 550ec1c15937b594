/*
 * Provides typed lists for a grouping or sorting option, but the option does not change the
 * result.
 */
using System.Collections.Generic;
using Syncfusion.SfDataGrid.XForms;

namespace lorrifen
{
    public class DataManager
    {
        public DataManager()
        {
        }

        public List<T> GetData<T>(GroupOptions groupOptions)
        {
            switch (groupOptions)
            {
                case GroupOptions.GroupPackage:
                case GroupOptions.SortWeight:
                case GroupOptions.SortDate:
                case GroupOptions.ThreeGroupingLevels:
                default:
                    break;
            }
            // Every option reaches the same break, so each call returns a new empty list.
            return new List<T>();
        }
    }
}
