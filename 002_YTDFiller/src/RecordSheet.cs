/*
 * A read-only dialog with two 24-hour by 12-month grids, temperatures to one decimal and
 * humidities as integers, both taken from year index 0 of the arrays. The caller must set the
 * public f_ fields before showing the form, because RecordSheet_Load reads them and fills both
 * grids through SetTable.
 */
using System;
using System.Windows.Forms;

namespace YTDFiller
{
    /// <summary>
    /// 各月・各時刻の平均気温と平均湿度を表示する。
    /// </summary>
    public class RecordSheet : Form
    {
        public double[,,] f_Tdata;  //気温 [時, 月, 年] 0が平均
        public int[,,] f_Hdata;     //湿度 [時, 月, 年] 0が平均
        public string f_Name;
        public int f_Start_y;
        public int f_Range;
        private System.Windows.Forms.Label label_Name;
        private System.Windows.Forms.Label label_Period;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridView_T;
        private System.Windows.Forms.DataGridView dataGridView_H;
        private System.Windows.Forms.Button button_Close;

        public RecordSheet()
        {
            InitializeComponent();
        }

        private void RecordSheet_Load(object sender, EventArgs e)
        {
            label_Name.Text = "都市名：" + f_Name;
            // With f_Start_y = Y and f_Range = 3, the label reads Y～Y+2.
            label_Period.Text = String.Format("期間：{0}～{1}", f_Start_y, f_Start_y + f_Range - 1);
            SetTable(dataGridView_T, (h, m) => f_Tdata[h, m, 0].ToString("0.0"));
            SetTable(dataGridView_H, (h, m) => f_Hdata[h, m, 0].ToString());
        }

        // 24時間×12ヶ月の表を作成
        private void SetTable(DataGridView dgv, Func<int, int, string> cell)
        {
            // Columns are months and rows are hours, so a cell for hour h and month m sits at
            // Rows[h].Cells[m].
            dgv.ColumnCount = 12;
            for (int m = 0; m < 12; m++)
            {
                dgv.Columns[m].HeaderText = (m + 1) + "月";
                dgv.Columns[m].Width = 64;
            }
            for (int h = 0; h < 24; h++)
            {
                int r = dgv.Rows.Add();
                // Row headers count 1 to 24, so hour index 0 shows as 1.
                dgv.Rows[r].HeaderCell.Value = (h + 1).ToString();
                for (int m = 0; m < 12; m++)
                {
                    dgv.Rows[r].Cells[m].Value = cell(h, m);
                }
            }
        }

        private void InitializeComponent()
        {
            this.label_Name = new System.Windows.Forms.Label();
            this.label_Period = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridView_T = new System.Windows.Forms.DataGridView();
            this.dataGridView_H = new System.Windows.Forms.DataGridView();
            this.button_Close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_H)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Name
            // 
            this.label_Name.AutoSize = true;
            this.label_Name.Location = new System.Drawing.Point(12, 9);
            this.label_Name.Name = "label_Name";
            this.label_Name.Size = new System.Drawing.Size(41, 12);
            this.label_Name.TabIndex = 0;
            this.label_Name.Text = "都市名";
            // 
            // label_Period
            // 
            this.label_Period.AutoSize = true;
            this.label_Period.Location = new System.Drawing.Point(240, 9);
            this.label_Period.Name = "label_Period";
            this.label_Period.Size = new System.Drawing.Size(29, 12);
            this.label_Period.TabIndex = 1;
            this.label_Period.Text = "期間";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "気温(℃)";
            // 
            // dataGridView_T
            // 
            this.dataGridView_T.AllowUserToAddRows = false;
            this.dataGridView_T.AllowUserToDeleteRows = false;
            this.dataGridView_T.Location = new System.Drawing.Point(12, 48);
            this.dataGridView_T.Name = "dataGridView_T";
            this.dataGridView_T.ReadOnly = true;
            this.dataGridView_T.RowHeadersWidth = 50;
            this.dataGridView_T.Size = new System.Drawing.Size(730, 280);
            this.dataGridView_T.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 336);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "湿度(%)";
            // 
            // dataGridView_H
            // 
            this.dataGridView_H.AllowUserToAddRows = false;
            this.dataGridView_H.AllowUserToDeleteRows = false;
            this.dataGridView_H.Location = new System.Drawing.Point(12, 352);
            this.dataGridView_H.Name = "dataGridView_H";
            this.dataGridView_H.ReadOnly = true;
            this.dataGridView_H.RowHeadersWidth = 50;
            this.dataGridView_H.Size = new System.Drawing.Size(730, 280);
            this.dataGridView_H.TabIndex = 5;
            // 
            // button_Close
            // 
            this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Close.Location = new System.Drawing.Point(667, 4);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.TabIndex = 6;
            this.button_Close.Text = "閉じる";
            this.button_Close.UseVisualStyleBackColor = true;
            // 
            // RecordSheet
            // 
            this.CancelButton = this.button_Close;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 644);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.dataGridView_H);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridView_T);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_Period);
            this.Controls.Add(this.label_Name);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecordSheet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "年間平均値表示";
            this.Load += new System.EventHandler(this.RecordSheet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_H)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
