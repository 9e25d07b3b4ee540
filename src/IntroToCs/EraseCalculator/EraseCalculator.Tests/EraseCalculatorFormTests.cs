/*
 * xUnit tests that drive the disk-write calculator form the way a user would. Each test gets a
 * fresh form, created under the ru-RU culture and shown. The test selects a medium in the combo
 * box, types sizes into arrayTextBox and clicks buttons by name. It then checks the text the form
 * writes into its list and result text boxes. Message boxes are read and closed by a timer while
 * the click that opened them is still blocking, and Dispose closes the form after each test.
 */
namespace EraseCalculator.Tests
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;

    // Drives the form as its user does; every test of the form stays in this class, run one at a time.
    public class EraseCalculatorFormTests : IDisposable
    {
        /// <summary>
        /// Every line the form writes to its list and result boxes ends with this, so expected
        /// texts are built from it.
        /// </summary>
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// LabelTexts joins these controls' texts in this order, so the expected strings in the
        /// language test must follow it.
        /// </summary>
        private static readonly string[] Labels = { "CDTypeLabel", "arrayButton", "resultButton", "leftWindowLabel", "rightWindowLabel", "minusLabel", "enRuButton" };
        private readonly EraseCalculatorForm form;

        public EraseCalculatorFormTests()
        {
            // Set before the form is built because the expected texts are Russian and use the
            // comma decimal separator, as in "1,45".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            form = new EraseCalculatorForm();
            // Shown so that PerformClick, which acts only on a visible, enabled button, actually
            // raises Click.
            form.Show();
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test on its own instance, so no state carries between
            // tests.
            form.Close();
        }

        private Control Find(string name)
        {
            // Searches only the form's direct child controls by name.
            return form.Controls[name];
        }

        private void Click(string name)
        {
            ((Button)Find(name)).PerformClick();
        }

        /// <summary>
        /// Index 0 is Floppy, 1 CD, 2 DVD and 3 DL DVD, as the theory data shows.
        /// </summary>
        private void Choose(int medium)
        {
            ((ComboBox)Find("CDSizeComboBox")).SelectedIndex = medium;
        }

        private void Add(params string[] sizes)
        {
            foreach (string size in sizes)
            {
                // One size per click, so an empty argument list adds nothing.
                Find("arrayTextBox").Text = size;
                Click("arrayButton");
            }
        }

        private KeyPressEventArgs Press(char key)
        {
            var e = new KeyPressEventArgs(key);
            // OnKeyPress is protected, so it is reached by reflection; it runs the text box's
            // KeyPress handlers, whose changes to Handled and KeyChar the test then reads.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find("arrayTextBox"), new object[] { e });
            return e;
        }

        // Runs the click, reads the message box it opens and closes it, as the user does.
        private string ReadMessage(Action click)
        {
            string message = null;
            // Ticks are handled on the UI thread inside the message box's modal loop, which runs
            // while click() blocks.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    // Any open form other than the test form is taken to be the box; its text is
                    // read from a private field of the box's own type.
                    message = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    box.Close();
                    timer.Stop();
                }
            };
            timer.Start();
            click();
            timer.Dispose();
            // Stays null when the click opens no box.
            return message;
        }

        private string LabelTexts()
        {
            return string.Join("|", Labels.Select(name => Find(name).Text));
        }

        [Fact]
        public void Start_OpensTheWindowWithItsControlsPictureAndIcon()
        {
            Assert.Equal("DWC Disk Write Calculator v1.0", form.Text);
            // Counts only direct children of the form.
            Assert.Equal(13, form.Controls.Count);
            Assert.Equal(new Size(16, 16), ((Button)Find("aboutButton")).Image.Size);
            Assert.Equal(new Size(16, 16), form.Icon.Size);
        }

        [Theory]
        [InlineData(0, "1,45", "[Floppy 1]-> 1,45")]
        [InlineData(1, "700", "[CD 1]-> 700")]
        [InlineData(2, "4370", "[DVD 1]-> 4370")]
        [InlineData(3, "8750", "[DL DVD 1]-> 8750")]
        public void ChooseMedium_SetsItsCapacityAndLabel(int medium, string capacity, string expected)
        {
            Choose(medium);
            Add(capacity);
            Click("resultButton");
            // A single file equal to the capacity fills one medium exactly, so the line has no
            // trailing double space.
            Assert.Equal(expected + NL, Find("resultTextBox").Text);
        }

        [Fact]
        public void AddSize_ByButtonAndByEnter_ListsEachInTheNextPlace()
        {
            Choose(1);
            Add("500");
            Find("arrayTextBox").Text = "300";
            Press('\r');
            Assert.Equal("[1] 500" + NL + "[2] 300" + NL, Find("arrayListTextBox").Text);
            // Enter adds the size just as the button does and clears the input.
            Assert.Equal("", Find("arrayTextBox").Text);
        }

        [Fact]
        public void AddSize_IgnoresEmptyZeroAndNoMedium()
        {
            // With no medium chosen yet, this size is dropped.
            Add("500");
            Choose(1);
            Add("", "0");
            Assert.Equal("", Find("arrayListTextBox").Text);
            Add("5");
            Assert.Equal("[1] 5" + NL, Find("arrayListTextBox").Text);
        }

        [Fact]
        public void AddSize_KeyFilterTakesDigitsOneSeparatorBackspaceAndEnter()
        {
            // Press never inserts text, so the one-separator rule depends on state the filter
            // keeps across presses.
            Assert.False(Press('5').Handled);
            Assert.True(Press('a').Handled);
            // Under ru-RU, '.' is rewritten to ',' and accepted; the second ',' is refused until
            // backspace resets it.
            KeyPressEventArgs dot = Press('.');
            Assert.Equal(',', dot.KeyChar);
            Assert.False(dot.Handled);
            Assert.True(Press(',').Handled);
            Assert.False(Press('\b').Handled);
            Assert.False(Press(',').Handled);
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Assert.Equal('.', Press('.').KeyChar);
        }

        [Fact]
        public void AddSize_IllegalDataIsReportedAndLeavesNoSlot()
        {
            Choose(1);
            Add("500");
            // A lone separator is reported, and the next size still takes slot [2].
            Assert.Equal("Вы ввели некорректные данные", ReadMessage(() => Add(",")));
            Add("300");
            Assert.Equal("[1] 500" + NL + "[2] 300" + NL, Find("arrayListTextBox").Text);
            // 500, 300 and 38 ones make 40 entries; the 41st is refused, so the list ends at [40].
            Add(Enumerable.Repeat("1", 38).ToArray());
            Assert.Equal("Вы ввели некорректные данные", ReadMessage(() => Add("2")));
            Assert.EndsWith("[40] 1" + NL, Find("arrayListTextBox").Text);
        }

        [Fact]
        public void RemoveSize_TakesTheLastAndStopsAtAnEmptyList()
        {
            Choose(1);
            Add("500", "300");
            Click("arrayMinusButton");
            Assert.Equal("[1] 500" + NL, Find("arrayListTextBox").Text);
            // Removing from an empty list does nothing, and numbering restarts at [1].
            Click("arrayMinusButton");
            Click("arrayMinusButton");
            Add("200");
            Assert.Equal("[1] 200" + NL, Find("arrayListTextBox").Text);
        }

        [Fact]
        public void LayOut_FillsMediaLargestFirstAndReportsTooBig()
        {
            Choose(1);
            // Sorted 800, 500, 300, 200.5, 100: 800 exceeds 700 and gets its own line; 500+100=600
            // fill CD 2, and 300+200.5=500.5 fill CD 3.
            Add("500", "300", "200,5", "100", "800");
            Click("resultButton");
            Assert.Equal("[CD 1]-> Недостаточно места для: 800" + NL + "[CD 2]-> 500  100  " + NL + "[CD 3]-> 300  200,5  " + NL, Find("resultTextBox").Text);
        }

        [Fact]
        public void LayOut_ClosesAMediumThatAFileFillsExactly()
        {
            Choose(1);
            // 700 fills CD 1 exactly; 400+300=700 closes CD 2 without trailing spaces.
            Add("300", "700", "400");
            Click("resultButton");
            Assert.Equal("[CD 1]-> 700" + NL + "[CD 2]-> 400  300" + NL, Find("resultTextBox").Text);
        }

        [Fact]
        public void LayOut_ClosesTheMediumAtTheEndOfAFullList()
        {
            Choose(1);
            // No two 400s fit in 700, so each of the 40 gets its own medium, and the last is
            // closed when the list ends.
            Add(Enumerable.Repeat("400", 40).ToArray());
            Click("resultButton");
            Assert.Equal(string.Concat(Enumerable.Range(1, 40).Select(n => "[CD " + n + "]-> 400  " + NL)), Find("resultTextBox").Text);
        }

        [Fact]
        public void SwitchLanguage_TurnsLabelsAndMessagesToEnglishAndBack()
        {
            Click("enRuButton");
            // The toggle button shows the other language, "Ru" while English is on.
            Assert.Equal("Data storage type|Enter file size|START|Files|Distribution to media|Delete element|Ru", LabelTexts());
            Choose(1);
            Add("800");
            Click("resultButton");
            Assert.Equal("[CD 1]-> Not enough space for: 800" + NL, Find("resultTextBox").Text);
            Assert.Equal("You have entered illegal data", ReadMessage(() => Add(",")));
            Click("enRuButton");
            Assert.Equal("Тип носителя|Ввести размер файла|Начать|Файлы|Распределение на носители|Удалить элемент|En", LabelTexts());
        }

        [Fact]
        public void About_ShowsTheMessageAboutTheProgram()
        {
            Assert.Contains("Программа DWC Disk Write Calculator", ReadMessage(() => Click("aboutButton")));
        }
    }
}
