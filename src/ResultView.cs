/*
 * Shows collected listings in a grid bound to a DataTable, with a total line beneath it. The
 * table's columns come from an empty CarState that ToDataRow turns into a row. Adding or clearing
 * rows refreshes the total.
 */
using System.Data;
using System.Windows.Forms;
using static Obsalin.ToolFunctions;

namespace Obsalin
{
    /// <summary>The results of a tool: a grid with a column for each field of a listing.</summary>
    public class ResultView : UserControl
    {
        private readonly Label LblTotal = new Label { Dock = DockStyle.Bottom };
        private readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
        private DataTable table;

        public ResultView()
        {
            Controls.Add(Grid);
            Controls.Add(LblTotal);
            OpenDataTable();
        }

        public DataRowCollection Datas => table.Rows;

        public int GetSuccessCount => table.Rows.Count;

        public void OpenDataTable()
        {
            // This guard stops a second call from replacing the table and dropping the rows
            // already shown.
            if (table != null) return;
            // Clone copies only the columns, so the table starts empty.
            table = ToDataRow(new CarState()).Table.Clone();
            Grid.DataSource = table;
            Translate();
        }

        /// <summary>Adds a row with the values of the record's columns that the grid has.</summary>
        public void AddMapping(DataRow row)
        {
            DataRow added = table.Rows.Add();
            foreach (DataColumn column in row.Table.Columns)
            {
                // Record columns the grid lacks are skipped, and grid columns that the record
                // lacks stay empty.
                if (table.Columns.Contains(column.ColumnName)) added[column.ColumnName] = row[column];
            }
            Translate();
        }

        public void ClearData()
        {
            table.Clear();
            Translate();
        }

        public void Translate()
        {
            LblTotal.Text = string.Format(CT.Current.TotalResult, GetSuccessCount);
        }
    }
}
