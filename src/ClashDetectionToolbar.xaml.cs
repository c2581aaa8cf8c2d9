/*
 * A WPF toolbar that fills the resolution combo box with the names of the ClashResolutions enum
 * and shows or hides its delete, resolution and create-topic controls according to the license.
 * The visibility rule runs once at construction and again on each license state update, but only
 * when a license object exists to subscribe to.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using VdcCommon;
using System.Windows;

namespace VdcModuleVmUi.ClashDetection
{
    public partial class ClashDetectionToolbar : UserControl
    {

        public ClashDetectionToolbar()
        {
            InitializeComponent();

            // The combo box's index is taken as the ClashResolutions value.
            ComboBox_Resolution.ItemsSource = Enum.GetNames(typeof(VidLibManaged.ClashResolutions));
           

            // With no license object there is no event to listen to, so the visibility set below
            // stays as it is for the toolbar's lifetime.
            if (VdcCommon.VdcLicense.License != null)
            {
                VdcCommon.VdcLicense.License.OnKakeStateUpdated += License_OnKakeStateUpdated;
            }

            setEditMode();
        }

        void License_OnKakeStateUpdated(object sender, EventArgs e)
        {
            setEditMode();
        }

        void setEditMode()
        {
            bool collisionEnabled = false;
            // The flag is true when there is no license or the COLLISION feature is not valid, and
            // a true flag collapses the delete button and the resolution controls.
            if (VdcCommon.VdcLicense.License == null || !VdcCommon.VdcLicense.License.IsValid(VdcDorvavia.LicenseManagerBaseClass.Features.COLLISION))
            {
                collisionEnabled = true;
            }

            bool issueEnabled = false;
            // Same rule for the ISSUES feature, which decides only whether the create-topic button
            // is shown.
            if (VdcCommon.VdcLicense.License == null || !VdcCommon.VdcLicense.License.IsValid(VdcDorvavia.LicenseManagerBaseClass.Features.ISSUES))
            {
                issueEnabled = true;
            }

            if (collisionEnabled)
            {
                Button_Delete.Visibility = Visibility.Collapsed;
                StackPanel_ResolutionControls.Visibility = Visibility.Collapsed;
            }
            else
            {
                Button_Delete.Visibility = Visibility.Visible;
                StackPanel_ResolutionControls.Visibility = Visibility.Visible;
            }

            if (issueEnabled)
            {
                Button_CreateTopic.Visibility = Visibility.Collapsed;
            }
            else
            {
                Button_CreateTopic.Visibility = Visibility.Visible;
            }
        }

    }
}
