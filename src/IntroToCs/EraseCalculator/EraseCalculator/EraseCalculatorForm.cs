/*
 * Windows Forms calculator that takes file sizes in megabytes and shows how they split across
 * media of one chosen capacity. Each accepted size goes into the next free slot of a 40-slot
 * array. The sizes are listed on the left, and the last one can be removed. The combo box sets the
 * capacity used for packing. Start copies the list, sorts the copy largest first, fills media one
 * at a time and writes each medium's sizes to the right-hand box. The language button's own
 * caption is the flag every handler reads to pick Russian or English text.
 */
namespace EraseCalculator
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class EraseCalculatorForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ComboBox CDSizeComboBox;
        private System.Windows.Forms.Label CDTypeLabel;
        private System.Windows.Forms.TextBox arrayTextBox;
        private System.Windows.Forms.Button arrayButton;
        private System.Windows.Forms.TextBox arrayListTextBox;
        private System.Windows.Forms.TextBox resultTextBox;
        private System.Windows.Forms.Button resultButton;
        private System.Windows.Forms.Button arrayMinusButton;
        private System.Windows.Forms.Label leftWindowLabel;
        private System.Windows.Forms.Label rightWindowLabel;
        private System.Windows.Forms.Label minusLabel;
        private System.Windows.Forms.Button enRuButton;
        private Button aboutButton;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container's components before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EraseCalculatorForm));
            this.CDSizeComboBox = new System.Windows.Forms.ComboBox();
            this.CDTypeLabel = new System.Windows.Forms.Label();
            this.arrayTextBox = new System.Windows.Forms.TextBox();
            this.arrayButton = new System.Windows.Forms.Button();
            this.arrayListTextBox = new System.Windows.Forms.TextBox();
            this.resultTextBox = new System.Windows.Forms.TextBox();
            this.resultButton = new System.Windows.Forms.Button();
            this.arrayMinusButton = new System.Windows.Forms.Button();
            this.leftWindowLabel = new System.Windows.Forms.Label();
            this.rightWindowLabel = new System.Windows.Forms.Label();
            this.minusLabel = new System.Windows.Forms.Label();
            this.enRuButton = new System.Windows.Forms.Button();
            this.aboutButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CDSizeComboBox
            // 
            this.CDSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CDSizeComboBox.FormattingEnabled = true;
            this.CDSizeComboBox.Items.AddRange(new object[] {
            "3.5\" - 1,450 Mb",
            "CD-R - 700 Mb",
            "DVD-R - 4370 Mb",
            "DVD-R DL - 8750 Mb"});
            this.CDSizeComboBox.Location = new System.Drawing.Point(2, 2);
            this.CDSizeComboBox.Name = "CDSizeComboBox";
            this.CDSizeComboBox.Size = new System.Drawing.Size(155, 21);
            this.CDSizeComboBox.TabIndex = 0;
            this.CDSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.CDSizeComboBox_SelectedIndexChanged);
            // 
            // CDTypeLabel
            // 
            this.CDTypeLabel.AutoSize = true;
            this.CDTypeLabel.Location = new System.Drawing.Point(163, 5);
            this.CDTypeLabel.Name = "CDTypeLabel";
            this.CDTypeLabel.Size = new System.Drawing.Size(76, 13);
            this.CDTypeLabel.TabIndex = 1;
            this.CDTypeLabel.Text = "Тип носителя";
            // 
            // arrayTextBox
            // 
            this.arrayTextBox.Location = new System.Drawing.Point(2, 29);
            this.arrayTextBox.Name = "arrayTextBox";
            this.arrayTextBox.Size = new System.Drawing.Size(155, 20);
            this.arrayTextBox.TabIndex = 1;
            this.arrayTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.arrayTextBox.TextChanged += new System.EventHandler(this.arrayTextBox_TextChanged);
            this.arrayTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.arrayTextBox_KeyPress);
            // 
            // arrayButton
            // 
            this.arrayButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.arrayButton.Location = new System.Drawing.Point(163, 29);
            this.arrayButton.Name = "arrayButton";
            this.arrayButton.Size = new System.Drawing.Size(132, 20);
            this.arrayButton.TabIndex = 2;
            this.arrayButton.Text = "Ввести размер файла";
            this.arrayButton.UseVisualStyleBackColor = true;
            this.arrayButton.Click += new System.EventHandler(this.arrayButton_Click);
            // 
            // arrayListTextBox
            // 
            this.arrayListTextBox.Location = new System.Drawing.Point(2, 68);
            this.arrayListTextBox.Multiline = true;
            this.arrayListTextBox.Name = "arrayListTextBox";
            this.arrayListTextBox.ReadOnly = true;
            this.arrayListTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.arrayListTextBox.Size = new System.Drawing.Size(155, 279);
            this.arrayListTextBox.TabIndex = 5;
            // 
            // resultTextBox
            // 
            this.resultTextBox.Location = new System.Drawing.Point(163, 68);
            this.resultTextBox.Multiline = true;
            this.resultTextBox.Name = "resultTextBox";
            this.resultTextBox.ReadOnly = true;
            this.resultTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.resultTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.resultTextBox.Size = new System.Drawing.Size(264, 279);
            this.resultTextBox.TabIndex = 6;
            // 
            // resultButton
            // 
            this.resultButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.resultButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.resultButton.Location = new System.Drawing.Point(320, 12);
            this.resultButton.Name = "resultButton";
            this.resultButton.Size = new System.Drawing.Size(104, 47);
            this.resultButton.TabIndex = 3;
            this.resultButton.Text = "Начать";
            this.resultButton.UseVisualStyleBackColor = false;
            this.resultButton.Click += new System.EventHandler(this.resultButton_Click);
            // 
            // arrayMinusButton
            // 
            this.arrayMinusButton.BackColor = System.Drawing.SystemColors.Control;
            this.arrayMinusButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.arrayMinusButton.Location = new System.Drawing.Point(2, 353);
            this.arrayMinusButton.Name = "arrayMinusButton";
            this.arrayMinusButton.Size = new System.Drawing.Size(26, 21);
            this.arrayMinusButton.TabIndex = 4;
            this.arrayMinusButton.Text = "-";
            this.arrayMinusButton.UseVisualStyleBackColor = false;
            this.arrayMinusButton.Click += new System.EventHandler(this.arrayMinusButton_Click);
            // 
            // leftWindowLabel
            // 
            this.leftWindowLabel.AutoSize = true;
            this.leftWindowLabel.Location = new System.Drawing.Point(-1, 52);
            this.leftWindowLabel.Name = "leftWindowLabel";
            this.leftWindowLabel.Size = new System.Drawing.Size(44, 13);
            this.leftWindowLabel.TabIndex = 8;
            this.leftWindowLabel.Text = "Файлы";
            // 
            // rightWindowLabel
            // 
            this.rightWindowLabel.AutoSize = true;
            this.rightWindowLabel.Location = new System.Drawing.Point(163, 52);
            this.rightWindowLabel.Name = "rightWindowLabel";
            this.rightWindowLabel.Size = new System.Drawing.Size(151, 13);
            this.rightWindowLabel.TabIndex = 9;
            this.rightWindowLabel.Text = "Распределение на носители";
            // 
            // minusLabel
            // 
            this.minusLabel.AutoSize = true;
            this.minusLabel.Location = new System.Drawing.Point(34, 357);
            this.minusLabel.Name = "minusLabel";
            this.minusLabel.Size = new System.Drawing.Size(96, 13);
            this.minusLabel.TabIndex = 10;
            this.minusLabel.Text = "Удалить элемент";
            // 
            // enRuButton
            // 
            this.enRuButton.BackColor = System.Drawing.SystemColors.Control;
            this.enRuButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.enRuButton.Location = new System.Drawing.Point(396, 352);
            this.enRuButton.Name = "enRuButton";
            this.enRuButton.Size = new System.Drawing.Size(31, 22);
            this.enRuButton.TabIndex = 11;
            this.enRuButton.Text = "En";
            this.enRuButton.UseVisualStyleBackColor = false;
            this.enRuButton.Click += new System.EventHandler(this.enRuButton_Click);
            // 
            // aboutButton
            // 
            this.aboutButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.aboutButton.Image = ((System.Drawing.Image)(resources.GetObject("aboutButton.Image")));
            this.aboutButton.Location = new System.Drawing.Point(364, 352);
            this.aboutButton.Name = "aboutButton";
            this.aboutButton.Size = new System.Drawing.Size(26, 22);
            this.aboutButton.TabIndex = 12;
            this.aboutButton.UseVisualStyleBackColor = true;
            this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);
            // 
            // EraseCalculatorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 377);
            this.Controls.Add(this.aboutButton);
            this.Controls.Add(this.enRuButton);
            this.Controls.Add(this.minusLabel);
            this.Controls.Add(this.rightWindowLabel);
            this.Controls.Add(this.leftWindowLabel);
            this.Controls.Add(this.arrayMinusButton);
            this.Controls.Add(this.resultButton);
            this.Controls.Add(this.resultTextBox);
            this.Controls.Add(this.arrayListTextBox);
            this.Controls.Add(this.arrayButton);
            this.Controls.Add(this.arrayTextBox);
            this.Controls.Add(this.CDTypeLabel);
            this.Controls.Add(this.CDSizeComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EraseCalculatorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DWC Disk Write Calculator v1.0";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// Working copy used by packing: each size is set to 0 once placed, so the copy is consumed
        /// on every run while myArray keeps the user's list.
        /// </summary>
        private double[] primArray = new double[40];
        /// <summary>
        /// Sizes as entered, kept packed from index 0 with zeros after them, because ToScreen and
        /// the sort both stop at the first zero.
        /// </summary>
        private double[] myArray = new double[40];
        /// <summary>
        /// Index of the next free slot in myArray, which is also the number of sizes entered.
        /// </summary>
        private int count = 0;
        /// <summary>
        /// Capacity in Mb of the selected medium, 0 until the combo box is first changed.
        /// </summary>
        double erase_type = 0;


        public EraseCalculatorForm()
        {
            InitializeComponent();
        }

        private void arrayButton_Click(object sender, System.EventArgs e)
        {
            // The input box is cleared below, so the one-separator rule in the key handler starts
            // fresh.
            dotCheck = false;
            // Accepts input only when a medium has been chosen, which ensures erase_type is set
            // before any size exists.
            if (arrayTextBox.Text != "" && arrayTextBox.Text != "0" && CDSizeComboBox.Text != "")
            {
                try
                {
                    myArray[count] = System.Convert.ToDouble(arrayTextBox.Text);
                    count++;
                }
                catch
                {
                    // A caption of "En" means the interface is currently Russian, because the
                    // button offers the other language.
                    if (enRuButton.Text == "En")
                    {
                        MessageBox.Show("Вы ввели некорректные данные");
                        // The bound check keeps the reset from throwing again when the failure
                        // came from a full array.
                        if (count < myArray.Length)
                            myArray[count] = 0;
                    }
                    else
                    {
                        MessageBox.Show("You have entered illegal data");
                        if (count < myArray.Length)
                            myArray[count] = 0;
                    }
                }

                ToScreen(myArray);
            }
            arrayTextBox.Text = "";
        }

        /// <summary>
        /// Maps the item index to the capacity shown in its text. resultButton_Click compares
        /// against these exact values to name the medium, so the two places must change together.
        /// </summary>
        private void CDSizeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (CDSizeComboBox.SelectedIndex == 0)
            {
                erase_type = 1.45;
            }
            else if (CDSizeComboBox.SelectedIndex == 1)
            {
                erase_type = 700;
            }
            else if (CDSizeComboBox.SelectedIndex == 2)
            {
                erase_type = 4370;
            }
            else if (CDSizeComboBox.SelectedIndex == 3)
            {
                erase_type = 8750;
            }
        } // CDSizeComboBox_SelectedIndexChanged()

        /// <summary>
        /// Packs the sizes onto media of capacity erase_type. For example, with CD 700 and sizes
        /// 500, 300, 200, 100, the output is "[CD 1]-&gt; 500  200" and then "[CD 2]-&gt; 300
        /// 100".
        /// </summary>
        private void resultButton_Click(object sender, System.EventArgs e)
        {
            myArray.CopyTo(primArray, 0);
            resultTextBox.Text = "";

            // Descending exchange sort. Each pass swaps larger values into slot j-1 and stops at
            // the first zero, so 3, 5, 1 becomes 5, 3, 1.
            for (int j = 1; j < primArray.Length; j++)
            {
                for (int Z = j; Z < primArray.Length; Z++)
                {
                    if (primArray[Z] != 0)
                    {
                        if (primArray[Z] > primArray[j - 1])
                        {
                            double A = primArray[Z];
                            primArray[Z] = primArray[j - 1];
                            primArray[j - 1] = A;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // Index of the next size to try. It returns to 0 whenever a medium is closed.
            int position = 0;
            int mediumNumber = 0;

            // Each pass of this loop opens one medium, labels it, and places sizes until the
            // medium is full or the array has been scanned once.
            while (HasSizes(primArray))
            { 
                if (erase_type == 1.45)
                { 
                    resultTextBox.Text += "[Floppy " + (++mediumNumber) + "]-> ";
                }
                else if (erase_type == 700)
                { 
                    resultTextBox.Text += "[CD " + (++mediumNumber) + "]-> ";
                }
                else if (erase_type == 4370)
                { 
                    resultTextBox.Text += "[DVD " + (++mediumNumber) + "]-> ";
                }
                else if (erase_type == 8750)
                { 
                    resultTextBox.Text += "[DL DVD " + (++mediumNumber) + "]-> ";
                }
                    
                // A size larger than the whole medium is reported and dropped. Position stays put,
                // so the next medium starts from the now-empty slot.
                if (primArray[position] > erase_type)
                {
                    if (enRuButton.Text == "En")
                    {
                        resultTextBox.Text += "Недостаточно места для: " + System.Convert.ToString(primArray[position]) + System.Environment.NewLine;
                    }
                    else
                    {
                        resultTextBox.Text += "Not enough space for: " + System.Convert.ToString(primArray[position]) + System.Environment.NewLine;
                    }
                    primArray[position] = 0;
                }
                else if (primArray[position] == erase_type)
                {
                    resultTextBox.Text += System.Convert.ToString(primArray[position]) + System.Environment.NewLine;
                    primArray[position] = 0;
                }
                else if (primArray[position] < erase_type)
                {
                    // A size below capacity starts the medium. A leading zero slot adds nothing
                    // and prints nothing.
                    double filled = primArray[position];

                    if (primArray[position] != 0)
                        resultTextBox.Text += System.Convert.ToString(primArray[position]) + "  ";

                    primArray[position] = 0;
                    position++;

                    // Scans the rest of the array for this medium. Setting position back to 0 ends
                    // the scan, either on an exact fit or after passing the last slot.
                    while (position <= primArray.Length && position != 0)
                    {
                        if (filled + primArray[position] == erase_type)
                        {
                            resultTextBox.Text += System.Convert.ToString(primArray[position]) + System.Environment.NewLine;
                            primArray[position] = 0;
                            position = 0;
                            break;
                        }
                        else if (filled + primArray[position] > erase_type)
                        {
                            // The oversized size is reported, a new medium label is written on the
                            // same line, and the size is dropped.
                            if (primArray[position] > erase_type)
                            {
                                if (enRuButton.Text == "En")
                                {
                                    resultTextBox.Text += "Недостаточно места для: " + System.Convert.ToString(primArray[position]) + System.Environment.NewLine;
                                }
                                else
                                {
                                    resultTextBox.Text += "Not enough space for: " + System.Convert.ToString(primArray[position]) + System.Environment.NewLine;
                                }

                                if (erase_type == 1.45)
                                { 
                                    resultTextBox.Text += "[Floppy " + (++mediumNumber) + "]-> ";
                                }
                                else if (erase_type == 700)
                                { 
                                    resultTextBox.Text += "[CD " + (++mediumNumber) + "]-> ";
                                }
                                else if (erase_type == 4370)
                                { 
                                    resultTextBox.Text += "[DVD " + (++mediumNumber) + "]-> ";
                                }
                                else if (erase_type == 8750)
                                { 
                                    resultTextBox.Text += "[DL DVD " + (++mediumNumber) + "]-> ";
                                }
                                primArray[position] = 0;
                            }
                            // Sizes that fit no more on this medium are left for a later one.
                            position++;

                            // Reaching the end closes the line and resets position, which also
                            // ends the inner loop.
                            if (position >= primArray.Length)
                            {
                                resultTextBox.Text += System.Environment.NewLine;
                                position = 0;
                            }
                        }
                        else if (filled + primArray[position] < erase_type)
                        {
                            // Sizes that still leave room are added. Zero slots pass through
                            // silently with filled unchanged.
                            if (primArray[position] != 0)
                            {
                                resultTextBox.Text += System.Convert.ToString(primArray[position]) + "  ";
                            }

                            filled = filled + primArray[position];
                            primArray[position] = 0;
                            position++;

                            if (position >= primArray.Length)
                            {
                                resultTextBox.Text += System.Environment.NewLine;
                                position = 0;
                            }
                        }
                    }
                }
            }
        } // resultButton_Click()

        /// <summary>
        /// Returns true when the entries sum to nonzero. Placed sizes are zeroed, so a nonzero sum
        /// means something is left to place.
        /// </summary>
        private static bool HasSizes(double[] sizes)
        {
            double ArraySumm = 0;
            for (int i = 0; i < sizes.Length; i++)
            {
                ArraySumm = ArraySumm + sizes[i];
            }

            if (ArraySumm == 0)
                return false;
            else
                return true;
        }


        /// <summary>
        /// True once a decimal separator has been typed into the input box.
        /// </summary>
        private bool dotCheck;

        /// <summary>
        /// Lets digits, one decimal separator, Backspace and Enter through, and blocks all other
        /// keys.
        /// </summary>
        private void arrayTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {   
            if (!char.IsDigit(e.KeyChar))
            {
                // Either '.' or ',' is turned into the first character of the culture's decimal
                // separator, so typed text parses in arrayButton_Click.
                if (e.KeyChar == '.' || e.KeyChar == ',')
                    e.KeyChar = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];

                if (e.KeyChar == '.' || e.KeyChar == ',') 
                { 
                    // A second separator is suppressed. Backspace clears the flag even if it
                    // deletes a digit rather than the separator.
                    if (dotCheck == true) 
                        e.Handled = true; 
                    dotCheck = true;
                }

                if (e.KeyChar == (char)Keys.Back) 
                {
                    dotCheck = false; 
                }

                // Enter adds the typed size, just as the button does.
                if (e.KeyChar == (char)Keys.Enter)
                { 
                    arrayButton.PerformClick(); 
                }

                if (e.KeyChar != '.' && e.KeyChar != ',' && e.KeyChar != (char)Keys.Back && e.KeyChar != (char)Keys.Enter) 
                    e.Handled = true;
            }
        } // arrayTextBox_KeyPress()

        /// <summary>
        /// Removes the last entered size by zeroing its slot, which keeps the array packed from the
        /// front.
        /// </summary>
        private void arrayMinusButton_Click(object sender, System.EventArgs e)
        {
            if (count > 0)
            {
                count--;
                myArray[count] = 0;
                ToScreen(myArray);
            }
        }

        private void arrayTextBox_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Swaps every caption between the two languages. The button's new text becomes the
        /// language flag the other handlers test.
        /// </summary>
        private void enRuButton_Click(object sender, System.EventArgs e)
        {
            if (enRuButton.Text == "En")
            {
                CDTypeLabel.Text = "Data storage type";
                arrayButton.Text= "Enter file size";
                resultButton.Text = "START";
                leftWindowLabel.Text = "Files";
                rightWindowLabel.Text = "Distribution to media";
                minusLabel.Text = "Delete element";
                enRuButton.Text = "Ru";
            }
            else
            {
                CDTypeLabel.Text = "Тип носителя";
                arrayButton.Text= "Ввести размер файла";
                resultButton.Text = "Начать";
                leftWindowLabel.Text = "Файлы";
                rightWindowLabel.Text = "Распределение на носители";
                minusLabel.Text = "Удалить элемент";
                enRuButton.Text = "En";
            }
        }

        /// <summary>
        /// Shows a fixed Russian description of the program in a message box.
        /// </summary>
        private void aboutButton_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("              Программа DWC Disk Write Calculator предназначена для расчета \r\nоптимального размещения групп файлов разного размера на различных носителях.\r\n\r\n                   Разработчик Иван Петров. developer@mail.example. 2010");
        }

        /// <summary>
        /// Rewrites the left-hand list as "[n] size" lines, numbered from 1, stopping at the first
        /// zero slot.
        /// </summary>
        public void ToScreen(double[] sizes)
        {
            arrayListTextBox.Text = "";

            for (int i = 0; i < sizes.Length; i++)
            { 
                if (sizes[i] == 0)
                    break;

                arrayListTextBox.Text = arrayListTextBox.Text + "[" + System.Convert.ToString(i+1) + "] ";
                arrayListTextBox.Text = arrayListTextBox.Text + System.Convert.ToString(sizes[i]) + System.Environment.NewLine;
            }
        }
    }
}
