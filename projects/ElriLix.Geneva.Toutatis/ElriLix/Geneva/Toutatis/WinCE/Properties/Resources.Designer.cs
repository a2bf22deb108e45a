namespace ElriLix.Geneva.Toutatis.WinCE.Properties
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("ElriLix.Geneva.Toutatis.WinCE.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ButtonState_Back
        {
            get { return ResourceManager.GetString("ButtonState_Back", resourceCulture); }
        }

        internal static string ButtonState_Cancel
        {
            get { return ResourceManager.GetString("ButtonState_Cancel", resourceCulture); }
        }

        internal static string ButtonState_Confirm
        {
            get { return ResourceManager.GetString("ButtonState_Confirm", resourceCulture); }
        }

        internal static string ButtonState_Continue
        {
            get { return ResourceManager.GetString("ButtonState_Continue", resourceCulture); }
        }

        internal static string ButtonState_Delete
        {
            get { return ResourceManager.GetString("ButtonState_Delete", resourceCulture); }
        }

        internal static string ButtonState_DeselectItem
        {
            get { return ResourceManager.GetString("ButtonState_DeselectItem", resourceCulture); }
        }

        internal static string ButtonState_Detail
        {
            get { return ResourceManager.GetString("ButtonState_Detail", resourceCulture); }
        }

        internal static string ButtonState_Done
        {
            get { return ResourceManager.GetString("ButtonState_Done", resourceCulture); }
        }

        internal static string ButtonState_Duplicate
        {
            get { return ResourceManager.GetString("ButtonState_Duplicate", resourceCulture); }
        }

        internal static string ButtonState_Edit
        {
            get { return ResourceManager.GetString("ButtonState_Edit", resourceCulture); }
        }

        internal static string ButtonState_Exit
        {
            get { return ResourceManager.GetString("ButtonState_Exit", resourceCulture); }
        }

        internal static string ButtonState_Export
        {
            get { return ResourceManager.GetString("ButtonState_Export", resourceCulture); }
        }

        internal static string ButtonState_Import
        {
            get { return ResourceManager.GetString("ButtonState_Import", resourceCulture); }
        }

        internal static string ButtonState_Next
        {
            get { return ResourceManager.GetString("ButtonState_Next", resourceCulture); }
        }

        internal static string ButtonState_No
        {
            get { return ResourceManager.GetString("ButtonState_No", resourceCulture); }
        }

        internal static string ButtonState_Ok
        {
            get { return ResourceManager.GetString("ButtonState_Ok", resourceCulture); }
        }

        internal static string ButtonState_Preview
        {
            get { return ResourceManager.GetString("ButtonState_Preview", resourceCulture); }
        }

        internal static string ButtonState_Reject
        {
            get { return ResourceManager.GetString("ButtonState_Reject", resourceCulture); }
        }

        internal static string ButtonState_Reset
        {
            get { return ResourceManager.GetString("ButtonState_Reset", resourceCulture); }
        }

        internal static string ButtonState_Save
        {
            get { return ResourceManager.GetString("ButtonState_Save", resourceCulture); }
        }

        internal static string ButtonState_Select
        {
            get { return ResourceManager.GetString("ButtonState_Select", resourceCulture); }
        }

        internal static string ButtonState_SelectItem
        {
            get { return ResourceManager.GetString("ButtonState_SelectItem", resourceCulture); }
        }

        internal static string ButtonState_Skip
        {
            get { return ResourceManager.GetString("ButtonState_Skip", resourceCulture); }
        }

        internal static string ButtonState_Solve
        {
            get { return ResourceManager.GetString("ButtonState_Solve", resourceCulture); }
        }

        internal static string ButtonState_Start
        {
            get { return ResourceManager.GetString("ButtonState_Start", resourceCulture); }
        }

        internal static string ButtonState_Stop
        {
            get { return ResourceManager.GetString("ButtonState_Stop", resourceCulture); }
        }

        internal static string ButtonState_Toggle
        {
            get { return ResourceManager.GetString("ButtonState_Toggle", resourceCulture); }
        }

        internal static string ButtonState_Valid
        {
            get { return ResourceManager.GetString("ButtonState_Valid", resourceCulture); }
        }

        internal static string ButtonState_Validate
        {
            get { return ResourceManager.GetString("ButtonState_Validate", resourceCulture); }
        }

        internal static string ButtonState_View
        {
            get { return ResourceManager.GetString("ButtonState_View", resourceCulture); }
        }

        internal static string ButtonState_Yes
        {
            get { return ResourceManager.GetString("ButtonState_Yes", resourceCulture); }
        }
    }
}
