/*
 * Wraps a DataGridView with a check column, three read-only text columns and a button column. A
 * real CheckBox overlaid on the check column's header acts as select-all. Row check changes are
 * committed at once, so CellValueChanged keeps the header box in step. A header click writes every
 * row and uses a flag to suppress the per-row events this causes. Both paths, and clicks on a
 * row's button, end in the single registered callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PostReviewBoard
{
    /// <summary>
    /// 열 머리에 전체 선택 체크박스가 있는 DataGridView: 체크, 모델, 버전, 상태, 업데이트 버튼
    /// 행의 버튼이 눌리면 그 행 번호로, 체크박스가 바뀌면 -200으로 Callback을 부른다.
    /// </summary>
    public class HeaderCheckedDatagridView : UserControl
    {
        public delegate void BtnCallback(int RowIndex);

        DataGridView m_dataGridView = new DataGridView();
        CheckBox m_chkHeaderCheckBox = new CheckBox();
        BtnCallback m_BtnCallback = null;
        /// <summary>
        /// True only while HeaderCheckBox_Click writes the rows, so CellValueChanged neither
        /// recomputes the header nor calls back once per row.
        /// </summary>
        bool m_bHeaderCheckBoxClicked = false;

        public HeaderCheckedDatagridView()
        {
            m_dataGridView.Dock = DockStyle.Fill;
            m_dataGridView.AllowUserToAddRows = false;
            m_dataGridView.AllowUserToDeleteRows = false;
            m_dataGridView.AllowUserToResizeRows = false;
            m_dataGridView.RowHeadersVisible = false;
            m_dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dataGridView.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "", Width = 30 });
            m_dataGridView.Columns.Add(new DataGridViewTextBoxColumn() { ReadOnly = true });
            m_dataGridView.Columns.Add(new DataGridViewTextBoxColumn() { ReadOnly = true });
            m_dataGridView.Columns.Add(new DataGridViewTextBoxColumn() { ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            m_dataGridView.Columns.Add(new DataGridViewButtonColumn());
            m_dataGridView.CurrentCellDirtyStateChanged += new EventHandler(DataGridView_CurrentCellDirtyStateChanged);
            m_dataGridView.CellValueChanged += new DataGridViewCellEventHandler(DataGridView_CellValueChanged);
            m_dataGridView.CellContentClick += new DataGridViewCellEventHandler(DataGridView_CellContentClick);
            m_dataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(DataGridView_CellPainting);

            m_chkHeaderCheckBox.Size = new Size(15, 15);
            m_chkHeaderCheckBox.Click += new EventHandler(HeaderCheckBox_Click);
            // Added to the grid's own controls so it moves with the grid; its position is set each
            // time the header cell is painted.
            m_dataGridView.Controls.Add(m_chkHeaderCheckBox);
            Controls.Add(m_dataGridView);
        }

        public DataGridView DataGridView
        {
            get { return m_dataGridView; }
        }

        public void RegisterBtnCallback(BtnCallback callback)
        {
            m_BtnCallback = callback;
        }

        void CallBack(int RowIndex)
        {
            if (m_BtnCallback != null)
                m_BtnCallback(RowIndex);
        }

        void DataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check cell's edit is otherwise committed only when the cell loses focus, so
            // without this CellValueChanged would fire late.
            if (m_dataGridView.CurrentCell is DataGridViewCheckBoxCell)
                m_dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bHeaderCheckBoxClicked || e.ColumnIndex != 0 || e.RowIndex < 0)
                return;

            bool bAllChecked = true;
            // An unset cell (null) counts as unchecked, so a single empty row clears the header
            // box.
            foreach (DataGridViewRow row in m_dataGridView.Rows)
                bAllChecked &= (row.Cells[0].Value as bool?) == true;
            m_chkHeaderCheckBox.Checked = bAllChecked;
            CallBack(-200);
        }

        void DataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == 0)
                m_dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);   //클릭한 값을 바로 반영
            else if (m_dataGridView.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
                CallBack(e.RowIndex);
        }

        void HeaderCheckBox_Click(object sender, EventArgs e)
        {
            m_bHeaderCheckBoxClicked = true;
            foreach (DataGridViewRow row in m_dataGridView.Rows)
                row.Cells[0].Value = m_chkHeaderCheckBox.Checked;
            // Refreshes the cell being edited so it shows the new value rather than its old edit
            // state.
            m_dataGridView.RefreshEdit();
            m_bHeaderCheckBoxClicked = false;
            // One callback for the whole change, made after the flag is cleared.
            CallBack(-200);
        }

        void DataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 || e.ColumnIndex != 0)
                return;
            Rectangle rect = m_dataGridView.GetCellDisplayRectangle(0, -1, true);
            // Centres the box in the header cell, plus one pixel: a 30 by 24 cell gives X+8 and
            // Y+5 for the 15 by 15 box.
            m_chkHeaderCheckBox.Location = new Point(rect.X + (rect.Width - m_chkHeaderCheckBox.Width) / 2 + 1, rect.Y + (rect.Height - m_chkHeaderCheckBox.Height) / 2 + 1);
        }
    }
}
