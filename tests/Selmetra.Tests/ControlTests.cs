/*
 * Checks the helpers that select, find and read CommonFunctions.ComboAndListItem entries in
 * WinForms combo and list boxes by display name or by id, and the helper that clears TabStop
 * across a control tree. Each test creates its controls in a using block so they are disposed
 * afterwards. The combo test runs its steps in order on one combo, and each assertion depends on
 * the selection the previous call left behind.
 */
using System.Windows.Forms;
using Selmetra;
using Xunit;

namespace Selmetra.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Both list tests add these same two instances in this order, so the expected indexes 0
        /// and 1 and the ids "1" and "2" come from here.
        /// </summary>
        private static readonly object[] Items =
        {
            new CommonFunctions.ComboAndListItem("One", "1"),
            new CommonFunctions.ComboAndListItem("Two", "2"),
        };

        [Fact]
        public void ComboBoxSelectionByNameAndId()
        {
            using (ComboBox combo = new ComboBox())
            {
                combo.Items.AddRange(Items);
                CommonFunctions.SetSelectedItemByName(combo, "Two", 0);
                Assert.Equal("Two", combo.Text);
                Assert.Equal("2", CommonFunctions.FindSelectedId(combo));

                // Id "1" is found, so the index is 0 even though the third argument is -1; in the
                // next step, id "9" is not found, so the third argument 1 becomes the index.
                CommonFunctions.SetSelectedItemById(combo, "1", -1);
                Assert.Equal(0, combo.SelectedIndex);
                CommonFunctions.SetSelectedItemById(combo, "9", 1);
                Assert.Equal(1, combo.SelectedIndex);
                CommonFunctions.SetSelectedItemByName(combo, "Nine", -1);
                Assert.Equal(-1, combo.SelectedIndex);
                // With nothing selected, the expected result is an empty string, not null.
                Assert.Equal(string.Empty, CommonFunctions.FindSelectedId(combo));

                Assert.Equal(1, CommonFunctions.FindListIndex(combo, "2"));
                Assert.Equal(-1, CommonFunctions.FindListIndex(combo, "9"));
                // Items of another type make the lookups fail.
                combo.Items.Insert(0, "plain text");
                // If the plain string were skipped, the "2" item would be found at index 2, so the
                // expected -1 requires the search to stop on it.
                Assert.Equal(-1, CommonFunctions.FindListIndex(combo, "2"));
            }
        }

        [Fact]
        public void ListBoxLookups()
        {
            using (ListBox list = new ListBox())
            {
                list.Items.AddRange(Items);
                Assert.Equal(1, CommonFunctions.FindListIndex(list, "2"));
                Assert.Equal(-1, CommonFunctions.FindListIndex(list, "9"));
                // A new ListBox has no selection, so the id is empty.
                Assert.Equal(string.Empty, CommonFunctions.FindSelectedId(list));
                list.SelectedIndex = 1;
                Assert.Equal("2", CommonFunctions.FindSelectedId(list));
                list.SelectionMode = SelectionMode.MultiSimple;
                // With single selection at index 1 set first, the test expects an empty id once
                // the list is switched to multi-select.
                Assert.Equal(string.Empty, CommonFunctions.FindSelectedId(list));
            }
        }

        [Fact]
        public void RemoveTabstopsWalksTheControlTree()
        {
            using (Form form = new Form())
            {
                Panel panel = new Panel();
                TextBox nested = new TextBox();
                Button button = new Button();
                panel.Controls.Add(nested);
                form.Controls.Add(panel);
                form.Controls.Add(button);

                // The TextBox sits two levels down inside the panel, so all three asserts pass
                // only if the helper visits containers and their children as well as top-level
                // controls.
                CommonFunctions.RemoveTabstops(form);
                Assert.False(panel.TabStop);
                Assert.False(nested.TabStop);
                Assert.False(button.TabStop);
            }
        }
    }
}
