using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>The log of a tool: a grid of its entries and a line for the browser's wait.</summary>
    public class LogView : UserControl
    {
        private readonly Label LblWaiting = new Label { Dock = DockStyle.Top };
        private readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly BindingList<Log> rows;

        public LogView()
        {
            rows = new BindingList<Log>(Datas);
            foreach (string name in new[] { "Time", "Category", "Message" })
                Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name });
            Grid.DataSource = rows;
            Controls.Add(Grid);
            Controls.Add(LblWaiting);
            Translate();
            CreateHandle();
        }

        public List<Log> Datas { get; } = new List<Log>();

        /// <summary>Adds an entry; from another thread it is queued to the window's thread (whose handle the constructor made),
        /// which may be busy waiting for that thread.</summary>
        public void AddData(string tool, string message, string category, bool addToDebug, string extra)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => AddData(tool, message, category, addToDebug, extra)));
                return;
            }
            rows.Add(new Log { Time = DateTime.Now, Tool = tool, Category = category, Message = message + extra });
            if (addToDebug) App.Debug(message, category);
        }

        public void ShowWaiting(int seconds, string message)
        {
            LblWaiting.Text = $"{message} {seconds}";
        }

        public void ClearData()
        {
            rows.Clear();
        }

        public void Translate()
        {
            Grid.Columns["Time"].HeaderText = CT.Current.Time;
            Grid.Columns["Category"].HeaderText = CT.Current.Category;
            Grid.Columns["Message"].HeaderText = CT.Current.Message;
        }
    }
}
