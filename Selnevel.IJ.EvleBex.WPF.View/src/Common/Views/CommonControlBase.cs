/*
 * Adds a bindable flag on top of the arrow-key base. When the flag turns false, the code walks the
 * logical tree, makes every focusable element and every generated data grid row unfocusable, and
 * clears the default button. When the flag turns true, it puts those settings back. What is needed
 * to restore them sits in static fields shared by every instance, and each enable pass resets the
 * remembered button, control list and data grid list. Restoring only has an effect after a disable pass has
 * recorded something.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// Adding common property and methos by inheriting this calass.
    /// Use this class in the case of avoiding to add the same property/method to a lot of views.
    /// </summary>
    public class CommonControlBase: DirectionFocusUserControl
    {
        // Information on changed controls by the setting "Focusable=True"
        private static readonly List<IInputElement> FocusableChangedCtrl = new List<IInputElement>();

        // Information on changed datagrid,which's rows are enabled with Focusable=True
        private static readonly List<DataGrid> FocusableChangedDataGrid = new List<DataGrid>();

        // Information of default button
        private static Button restoreDefaultButton;

        // Property allows blocking to avoid lack focus.
        public static readonly DependencyProperty IsEnableFocusAndDefaultProperty = RegisterDependency<bool>("IsEnableFocusAndDefault");

        // set binding common properties for all views in constructor of this class
        public CommonControlBase()
        {
            // The string path binds to a property of that name on the DataContext, so a change in
            // the view model drives the change callback below.
            this.SetBinding(IsEnableFocusAndDefaultProperty, "IsEnableFocusAndDefaultInWindowContents");
        }

        // override focustype property for each
        public bool IsEnableFocusAndDefault
        {
            get
            {
                return (bool)this.GetValue(IsEnableFocusAndDefaultProperty);
            }

            set
            {
                this.SetValue(IsEnableFocusAndDefaultProperty, value);
            }
        }

        // handling dependency property in each screen, because properties by DependencyObject can not be inherited
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // Only this property name gets a false default and the change callback, and any other
            // name would be registered with default(T) and no callback.
            if (propertyName == nameof(IsEnableFocusAndDefault))
            {
                return DependencyProperty.Register(propertyName, typeof(T), typeof(CommonControlBase), new FrameworkPropertyMetadata(false, OnDependencyPropertyChanged));
            }

            return DependencyProperty.Register(propertyName, typeof(T), typeof(CommonControlBase), new FrameworkPropertyMetadata(default(T)));
        }

        // Checking dependency property is a target and perform the processing.
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Change the setting of cotrol's Focusable by type.
            if (obj is CommonControlBase commonControlBase && e.Property.Name == nameof(IsEnableFocusAndDefault))
            {
                // The default value is already false, so a binding that first supplies false
                // raises no change, and disabling happens only on a true-to-false transition.
                ChangeControlFocusAndDefault(commonControlBase, commonControlBase.IsEnableFocusAndDefault);
            }
        }

        // recursive functions to control Focusable and default to button recursively.
        private static void ChangeControlFocusAndDefault(DependencyObject dp, bool isToEnable)
        {
            if (isToEnable == false)
            {
                // Recursively confirm children of the specified depend object.
                foreach (object area in LogicalTreeHelper.GetChildren(dp))
                {
                    // set Focusable=false if the changed control's Focusable is True
                    // In this case, public property is neccesary.
                    var ctrl = area as IInputElement;
                    // Only elements that are focusable at this point are recorded, so restoring
                    // never makes an element focusable that was not focusable before.
                    if (ctrl != null && ctrl.Focusable == true)
                    {
                        //Add item to collection and store the information in order to return the setting.
                        FocusableChangedCtrl.Add(ctrl);
                        ctrl.Focusable = false;
                    }

                    DataGrid dataGrid = area as DataGrid;
                    if (dataGrid != null)
                    {
                        //Add item to collection and store the information in order to return the setting.
                        if (!FocusableChangedDataGrid.Contains(dataGrid))
                        {
                            FocusableChangedDataGrid.Add(dataGrid);
                        }

                        // Rows that have not been generated, such as virtualized rows that are off
                        // screen, come back as null and are skipped.
                        for (int i = 0; i < dataGrid.Items.Count; i++)
                        {
                            DataGridRow dataGridRow = dataGrid.ItemContainerGenerator?.ContainerFromIndex(i) as DataGridRow;
                            if (dataGridRow != null)
                            {
                                dataGridRow.Focusable = false;
                            }
                        }
                    }

                    // Change default button setting: save the default button information and set IsDefault=false
                    var button = area as Button;
                    if (button != null)
                    {
                        if (button.IsDefault == true)
                        {
                            restoreDefaultButton = button;
                            // isToEnable is always false in this branch, so this clears IsDefault.
                            // Only one button is remembered, the last default button found in the
                            // walk.
                            button.IsDefault = isToEnable;
                        }
                    }

                    // When a child element belongs to the DependencyObject, recursive execution occurs.
                    DependencyObject childElement = area as DependencyObject;
                    if (childElement != null)
                    {
                        // GetChildren can yield plain content such as strings, which are not
                        // DependencyObjects, so recursion stops there.
                        ChangeControlFocusAndDefault(childElement, isToEnable);
                    }
                }
            }
            else
            {
                // restore default button
                if (restoreDefaultButton != null)
                {
                    // The button reference is cleared after restoring, once all settings are back.
                    restoreDefaultButton.IsDefault = true;
                }

                // restore the changed control's focusable as True
                foreach (IInputElement ctrl in FocusableChangedCtrl)
                {
                    ctrl.Focusable = true;
                }

                // restore the changed control's focusable (rows in datagrid) as True
                foreach (DataGrid dataGrid in FocusableChangedDataGrid)
                {
                    // Rows are looked up again by index, so rows generated after the disable pass
                    // are also made focusable.
                    for (int i = 0; i < dataGrid.Items.Count; i++)
                    {
                        DataGridRow dataGridRow = dataGrid.ItemContainerGenerator?.ContainerFromIndex(i) as DataGridRow;
                        if (dataGridRow != null)
                        {
                            dataGridRow.Focusable = true;
                        }
                    }
                }

                // default button information clear
                restoreDefaultButton = null;

                // Clear the information of the changed focusable items.
                FocusableChangedCtrl.Clear();
                FocusableChangedDataGrid.Clear();
            }
        }
    }
}
