/*
 * Static helpers for Windows Forms screens: filling combo and list boxes from arrays or
 * dictionaries and preselecting an entry, letting the user pick a folder into a text control,
 * building an image list, stripping modifiers from a hotkey and testing whether a point lies on
 * any monitor. The list loaders choose their branch by the control's runtime type and leave
 * controls of any other type untouched, wrapping their changes in BeginUpdate and EndUpdate. The
 * dictionary loaders bind through a BindingSource, then find the default entry's row by walking
 * the dictionary's keys in the same order. None of the helpers keep state between calls.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Drawing;
using ScanToPDFUI.WinForms.Controls;
using System.ComponentModel;
namespace ScanToPDF.UI
{
    /// <summary>
    /// This class is a collection of static functions to support 
    /// dealing with the winforms somewhat better
    /// </summary>
    public static class WinformsHelper
    {
        #region Comboboxes and lists

        /// <summary>
        /// Load list control with certain data
        /// </summary>
        /// <param name="ctrl">a winform control of type list that is to be loaded with list items</param>
        /// <param name="dataNames">data to load the list control with</param>
        /// <param name="defaultValue">selects the default value of the control id the value is loaded</param>
        public static void LoadListControl(this ListControl ctrl, object[] dataNames, object defaultValue)
        {
            // Existing items are cleared first, so the list holds exactly dataNames, and a null
            // array leaves it empty.
            if (ctrl is ComboBox)
            {
                ComboBox cbCtrl = (ComboBox)ctrl;
                cbCtrl.BeginUpdate();
                cbCtrl.Items.Clear();
                if (dataNames != null) { cbCtrl.Items.AddRange(dataNames); }
                // The selection is looked up among the items just added, so defaultValue must
                // equal one of dataNames to be selected.
                if (defaultValue != null) { cbCtrl.SelectedItem = defaultValue; }
                cbCtrl.EndUpdate();
            }
            else if (ctrl is CheckedListBox)
            {
                CheckedListBox clbCtrl = (CheckedListBox)ctrl;
                clbCtrl.BeginUpdate();
                clbCtrl.Items.Clear();
                if (dataNames != null) { clbCtrl.Items.AddRange(dataNames); }
                if (defaultValue != null) { clbCtrl.SelectedItem = defaultValue; }
                clbCtrl.EndUpdate();
            }
        }

        /// <summary>
        /// Binds the dictionary so that each row is a key/value pair: by default the value text is
        /// shown and the key becomes SelectedValue, and displayKey swaps the two. A non-null
        /// defaultValue also needs a non-null dictionary, because its keys are enumerated to find
        /// the row.
        /// </summary>
        public static void LoadListControl<TObject>(this ListControl ctrl, IDictionary<TObject, string> keyValueDictionary, object defaultValue = null, bool displayKey = false)
        {
            if (ctrl is ComboBox)
            {
                ComboBox cbCtrl = (ComboBox)ctrl;
                cbCtrl.BeginUpdate();
                if (keyValueDictionary != null)
                {
                    if (displayKey) { cbCtrl.DisplayMember = "Key"; cbCtrl.ValueMember = "Value"; } else { cbCtrl.DisplayMember = "Value"; cbCtrl.ValueMember = "Key"; }
                    cbCtrl.DataSource = new BindingSource(keyValueDictionary, null);
                }
                if (defaultValue != null)
                {// Iteration required for all types...
                    // The row is found by counting keys in enumeration order, which must match the
                    // order in which the BindingSource lists the pairs. Example: keys 10, 20 and
                    // 30 with defaultValue 20 stop at index 1 and select the second row. Keys are
                    // compared with Equals, so a boxed long 20 would not match an int key 20.
                    int index = -1;
                    foreach (TObject key in keyValueDictionary.Keys)
                    {
                        index++;
                        if (key.Equals(defaultValue))
                        {
                            // An exception from setting SelectedIndex is swallowed and the search
                            // stops, leaving the selection the binding produced.
                            try
                            {
                                cbCtrl.SelectedIndex = index;
                                break;
                            }
                            catch { break; }
                        }
                    }
                }
                cbCtrl.EndUpdate();
            }
            else if (ctrl is CheckedListBox)
            {
                CheckedListBox cbCtrl = (CheckedListBox)ctrl;
                cbCtrl.BeginUpdate();
                if (keyValueDictionary != null)
                {
                    if (displayKey) { cbCtrl.DisplayMember = "Key"; cbCtrl.ValueMember = "Value"; } else { cbCtrl.DisplayMember = "Value"; cbCtrl.ValueMember = "Key"; }
                    cbCtrl.DataSource = new BindingSource(keyValueDictionary, null);
                }
                if (defaultValue != null)
                {// Iteration required for all types...
                    int index = -1;
                    bool found = false;
                    foreach (TObject key in keyValueDictionary.Keys)
                    {
                        index++;
                        if (key.Equals(defaultValue))
                        {
                            cbCtrl.SelectedIndex = index;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        cbCtrl.SelectedIndex = index;
                    }
                }
                cbCtrl.EndUpdate();
            }
        }
        /// <summary>
        /// Binds the same way as the dictionary overload, with the value shown and the key as
        /// SelectedValue, but matches keys with CompareTo, so types that define sameness only
        /// through ordering still match. Returns the running index, which is -1 when defaultValue
        /// is null or the control is neither a ComboBox nor a ListBox.
        /// </summary>
        public static int LoadListControlWithIComparableObject<TObject>(ListControl ctrl, IDictionary<TObject, string> keyValueDictionary, TObject defaultValue) where TObject : IComparable<TObject>
        {
            int index = -1;
            if (ctrl is ComboBox)
            {
                ComboBox cbCtrl = (ComboBox)ctrl;
                cbCtrl.BeginUpdate();
                if (keyValueDictionary != null)
                {
                    cbCtrl.DisplayMember = "Value";
                    cbCtrl.ValueMember = "Key";
                    cbCtrl.DataSource = new BindingSource(keyValueDictionary, null);
                }
                if (defaultValue != null)
                {// Iteration required to use the CompareTo method of the Object...
                    foreach (TObject key in keyValueDictionary.Keys)
                    {
                        index++;
                        // Example: with string keys "A", "B" and "C" and defaultValue "B",
                        // CompareTo returns 0 on the second key, so index is 1, the second row is
                        // selected and 1 is returned.
                        if (key.CompareTo(defaultValue) == 0)
                        {
                            try
                            {
                                cbCtrl.SelectedIndex = index;
                                break;
                            }
                            catch { break; }
                        }
                    }
                }
                cbCtrl.EndUpdate();
            }
            else if (ctrl is ListBox)
            {
                ListBox cbCtrl = (ListBox)ctrl;
                cbCtrl.BeginUpdate();
                if (keyValueDictionary != null)
                {
                    cbCtrl.DisplayMember = "Value";
                    cbCtrl.ValueMember = "Key";
                    cbCtrl.DataSource = new BindingSource(keyValueDictionary, null);
                }
                if (defaultValue != null)
                {// Iteration required to use the CompareTo method of the Object...
                    foreach (TObject key in keyValueDictionary.Keys)
                    {
                        index++;
                        if (key.CompareTo(defaultValue) == 0)
                        {
                            try
                            {
                                cbCtrl.SelectedIndex = index;
                                break;
                            }
                            catch { break; }
                        }
                    }
                }
                cbCtrl.EndUpdate();
            }
            else if (ctrl is CheckedListBox)
            {
                CheckedListBox cbCtrl = (CheckedListBox)ctrl;
                cbCtrl.BeginUpdate();
                if (keyValueDictionary != null)
                {
                    cbCtrl.DisplayMember = "Value";
                    cbCtrl.ValueMember = "Key";
                    cbCtrl.DataSource = new BindingSource(keyValueDictionary, null);
                }
                if (defaultValue != null)
                {// Iteration required to use the CompareTo method of the Object...
                    foreach (TObject key in keyValueDictionary.Keys)
                    {
                        index++;
                        if (key.CompareTo(defaultValue) == 0)
                        {
                            cbCtrl.SelectedIndex = index;
                            break;
                        }
                    }
                    if (index != -1)
                    {
                        cbCtrl.SelectedIndex = index;
                    }
                }
                cbCtrl.EndUpdate();
            }
            return index;
        }
        #endregion

        #region Browse for folders
        /// <summary>
        /// Opens the folder dialog at the path currently in the edit box and writes the chosen path
        /// back only on OK; cancelling leaves the text as it was.
        /// </summary>
        public static void BrowseForFolder(IWin32Window owner, string caption, ScanToPDFSyntaxEditBoxBase editBox)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.SelectedPath = editBox.Text;
                fbd.Description = caption;
                if (fbd.ShowDialog(owner) == DialogResult.OK)
                {
                    editBox.Text = fbd.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Same behaviour as the overload above, for a plain TextBox.
        /// </summary>
        public static void BrowseForFolder(IWin32Window owner, string caption, TextBox textBox)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.SelectedPath = textBox.Text;
                fbd.Description = caption;
                if (fbd.ShowDialog(owner) == DialogResult.OK)
                {
                    textBox.Text = fbd.SelectedPath;
                }
            }
        }

        #endregion

        /// <summary>
        /// Helper method to generata an imagelist from a list of images
        /// </summary>
        /// <param name="listOfImages">list of images</param>
        /// <param name="size">size of each image of the list</param>
        /// <returns></returns>
        public static ImageList GetImageListFromListOfImages(List<Image> listOfImages, Size size)
        {
            // 32-bit colour keeps alpha transparency, and each image is shown at the given size
            // whatever its own dimensions; listOfImages must not be null.
            ImageList imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(size.Width, size.Height) };
            imageList.Images.AddRange(listOfImages.ToArray());
            return imageList;
        }

        /// <summary>
        /// Helper method to get the unmodified hot key of a key combination
        /// </summary>
        /// <param name="hk">a key combination</param>
        /// <returns>the unmodified hot key of the key combination</returns>
        public static Keys UnmodifiedHotKey(Keys hk)
        {
            // Keys.KeyCode masks off the Shift, Control and Alt bits, so for example Control | S
            // gives S.
            if (hk != Keys.None)
            {
                return (hk & Keys.KeyCode);
            }
            else
                return Keys.None;
        }

        /// <summary>
        /// Helper method that checks if a point is visible on one of the screens.
        /// </summary>
        /// <param name="thePoint">a point coordinate to be checked</param>
        /// <returns>true, if the point is on one of the connected monitors</returns>
        public static bool PointIsOnOneOfTheConnectedScreens(Point thePoint)
        {
            // Bounds covers the whole monitor, taskbar included, and Rectangle.Contains treats
            // points on the right or bottom edge as outside; the result is false when no attached
            // screen contains the point.
            for (int i = 0; i < System.Windows.Forms.Screen.AllScreens.Length; i++)
            { if (System.Windows.Forms.Screen.AllScreens[i].Bounds.Contains(thePoint)) { return true; } }
            return false;
        }

    }

}
