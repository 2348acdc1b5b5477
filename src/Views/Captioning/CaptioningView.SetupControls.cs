/*
 * Rebuilds the caption grid with one rich text box per area in the model's container, or a centred
 * label when there are none. SetupControls creates one Throttle, built with a rebuild delegate and
 * 100, and calls Tick on it for each request. The rebuild sets the column and row styles and binds
 * each box to a single LineModel holding its area's lines joined. It then places the boxes cell by
 * cell.
 */
using BeltaFen.Desktop.Components;

using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Captioning
{
    internal partial class CaptioningView : ViewBase
    {
        internal void SetupControls()
        {
            // Interlocked.CompareExchange against null keeps only the first Throttle stored.
            // Racing callers drop their extra instance.
            if (setupControlsThrottle == null) Interlocked.CompareExchange(ref setupControlsThrottle, new Throttle(() =>
            {
                var itemCount = Model.CurrentViewModelContainer!.Count;
                this.SuspendLayout();
                var hasOddAmount = itemCount % 2 == 1;
                tableLayoutPanel1.ColumnStyles.Clear();
                // Up to three areas stack in one full-width column. Four or more use two 50%
                // columns.
                if (itemCount <= 3)
                {
                    tableLayoutPanel1.ColumnCount = 1;
                    tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                    tableLayoutPanel1.RowCount = itemCount;
                }
                else
                {
                    tableLayoutPanel1.ColumnCount = 2;
                    tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                    tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                    // Rounds up: 5 areas give 2 + 1 = 3 rows.
                    tableLayoutPanel1.RowCount = (itemCount / 2) + (itemCount % 2);
                }

                tableLayoutPanel1.RowStyles.Clear();
                // With no areas RowCount is 0, and this skips the division by zero below.
                if (tableLayoutPanel1.RowCount > 0)
                {
                    // The integer split gives the first row the leftover percent. For 3 rows, step
                    // is 33 and remainder is 1, giving heights 34, 33 and 33, which sum to 100.
                    int step = 100 / tableLayoutPanel1.RowCount;
                    int remainder = 100 % tableLayoutPanel1.RowCount;

                    for (int i = 0; i < tableLayoutPanel1.RowCount; i++)
                    {
                        int height = step + (i == 0 ? remainder : 0);
                        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, height));
                    }
                }

                tableLayoutPanel1.Controls.Clear();
                var column = 0;
                var row = 0;
                var settings = Model.ApplicationSettings;
                // Focusing a box below can end an edit in the Setup grids, which may remove an area
                // meanwhile; the removal asks for another rebuild.
                for (int i = 0; i < itemCount && i < Model.CurrentViewModelContainer.Count; i++)
                {
                    var item = Model.CurrentViewModelContainer[i];
                    var listBindingSource = new BindingSource(components);
                    var lineModel = new LineModel();
                    // Joins every line's text into one string. If an area has no lines, Text stays
                    // null.
                    foreach (var line in item.Value.Lines)
                    {
                        lineModel.Text += line.Text;
                        lineModel.LineId = 0;
                    }

                    // A one-element array makes the box bind to that one model's Text.
                    listBindingSource.DataSource = new[] { lineModel };
                    // The field is overwritten on each pass, so after the loop it holds the last
                    // box created. int.Parse throws if an area key is not an integer.
                    richTextBox = new ExtendedRichTextBox()
                    {
                        AreaId = int.Parse(item.Key),
                        BackColor = settings!.BackgroundColor,
                        ForeColor = settings.ForegroundColor,
                        BorderStyle = BorderStyle.None,
                        Font = new Font(settings.FontName!, settings.FontWeight),
                        Dock = DockStyle.Fill,
                        TabIndex = i + 1,
                        WordWrap = true,
                    };

                    richTextBox.DataBindings.Add(new Binding("Text", listBindingSource, "Text", true));
                    // Both handlers mark every key as handled.
                    richTextBox.KeyPress += RichTextBox_KeyPress;
                    richTextBox.KeyDown += RichTextBox_KeyDown;
                    tableLayoutPanel1.Controls.Add(richTextBox, column, row);

                    // With an odd count, the first box spans two columns and skips a column. For 5
                    // areas, box 0 fills row 0, boxes 1 and 2 fill row 1, and boxes 3 and 4 fill
                    // row 2.
                    if (i == 0 && hasOddAmount)
                    {
                        tableLayoutPanel1.SetColumnSpan(richTextBox, 2);
                        column++;
                    }

                    column++;
                    // In the one-column layout, the odd first box pushes column to 2, so the next
                    // box wraps to the next row.
                    if (column >= tableLayoutPanel1.ColumnCount)
                    {
                        column = 0;
                        row++;
                    }

                    richTextBox.Focus();
                    richTextBox.ScrollToCaret();
                }

                if (itemCount == 0)
                {
                    tableLayoutPanel1.BackColor = settings!.FrameColor;

                    var label = new Label()
                    {
                        Text = "There is no active captioner detected!",
                        Dock = DockStyle.Fill,
                        TextAlign = ContentAlignment.MiddleCenter,
                        Font = new Font(settings!.FontName!, settings.FontWeight),
                        ForeColor = settings.ForegroundColor,
                    };
                    tableLayoutPanel1.Controls.Add(label);
                }

                // With boxes present, the frame colour shows between them. With none, the panel
                // takes the background colour.
                tableLayoutPanel1.BackColor = itemCount > 0 ? settings!.FrameColor : settings!.BackgroundColor;
                tableLayoutPanel1.Location = new Point(1, 1);
                tableLayoutPanel1.Width = Width - 2;
                tableLayoutPanel1.Height = Height - 2;
                tableLayoutPanel1.Dock = DockStyle.Fill;
                // Passing false resumes layout without forcing an immediate layout pass.
                this.ResumeLayout(false);
            }, 100), null);
            setupControlsThrottle.Tick();
        }
    }
}
