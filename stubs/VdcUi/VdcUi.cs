// Stand-in for VdcUi, the host program's WPF controls: a data grid and a check box.
using System;
using System.Collections;
using System.Windows.Controls;

namespace VdcUi
{
    public class VdcDataGrid : UserControl
    {
        public DataGrid DataGrid { get; } = new DataGrid();

        public VdcDataGrid()
        {
            Content = DataGrid;
        }

        public IEnumerable ItemsSource
        {
            get { return DataGrid.ItemsSource; }
            set { DataGrid.ItemsSource = value; }
        }
    }

    public class VdcCheckBox : UserControl
    {
        private readonly CheckBox checkBox = new CheckBox();

        /// <summary>
        /// Raised when the user changes the check box, not when IsChecked is set.
        /// </summary>
        public event EventHandler OnCheckedChanged;

        public VdcCheckBox()
        {
            Content = checkBox;
            checkBox.Click += (sender, e) => OnCheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsChecked
        {
            get { return checkBox.IsChecked == true; }
            set { checkBox.IsChecked = value; }
        }
    }
}
