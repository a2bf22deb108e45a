/*
 * Shows syringe test parameters as sections of fields in an EditProperty control, with a
 * description box below it. A caller adds a section with AddSection and keeps the returned index.
 * It then adds fields to that section with AddItem and may select one with SelectItem.
 * ClearProperties empties the list so it can be filled again. Each selection change in the
 * property control is raised again as SelectedParameterChanged, carrying the section and item
 * indexes. The sample Application section built in InitializeComponent stays in the list until
 * ClearProperties is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// Edition view for syringe rotation test parameters.
    /// </summary>
    public class ConfigureSyringeTestParametersView : View, IConfigureSyringeTestParametersView
    {
        #region Constructor

        public ConfigureSyringeTestParametersView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            // Key presses go to the property control, which then handles navigation and editing
            // itself.
            SendKeyDownToCurrentSelectableControl = true;
            CurrentSelectableControl = propertyControl;

            // Subscribing after InitializeComponent means no handler sees changes made during the
            // designer setup.
            propertyControl.SelectedIndexChanged += SelectedParameterChangedHandler;
            descriptionBox.Text = string.Empty;
        }

        #endregion Constructor

        #region IConfigureSyringeTestParametersView Members

        /// <summary>
        /// On selected parameter changed event.
        /// </summary>
        public event EventHandler<SelectedParameterChangedEventArgs> SelectedParameterChanged;

        /// <summary>
        /// Description (title, usage, ...) of the parameter.
        /// </summary>
        public string Description
        {
            get
            {
                return descriptionBox.Text;
            }
            set
            {
                descriptionBox.Text = value;
            }
        }

        /// <summary>
        /// Gets the image shown for a group of properties.
        /// </summary>
        /// <param name="typeOfPropertyGroup">Type of group</param>
        /// <returns>Image of the group</returns>
        private static ToutatisImage GetImageFromTypeOfSection(TypeOfPropertyGroup typeOfPropertyGroup)
        {
            // Sequence and Repetitions share one image, as do Speeds and Accelerations. Any group
            // type not listed here gets ToutatisImage.None.
            switch (typeOfPropertyGroup)
            {
                
                case TypeOfPropertyGroup.RiseInsideSyringe:
                    return ToutatisImage.PumpRiseInButton;
                case TypeOfPropertyGroup.MiscNavigation:
                    return ToutatisImage.RightArrow;
                case TypeOfPropertyGroup.RiseOutsideSyringe:
                    return ToutatisImage.PumpRiseOutButton;
                case TypeOfPropertyGroup.Speeds:
                    return ToutatisImage.Speed;
                case TypeOfPropertyGroup.Time:
                    return ToutatisImage.Time;
                case TypeOfPropertyGroup.OverraceDurationSpeed:
                    return ToutatisImage.Measure;
                case TypeOfPropertyGroup.Sequence:
                case TypeOfPropertyGroup.Repetitions:
                    return ToutatisImage.Sequence;
                case TypeOfPropertyGroup.Accelerations:
                    return ToutatisImage.Speed;
                default:
                    return ToutatisImage.None;
            }
        }

        /// <summary>
        /// Add a new group to the properties list.
        /// </summary>
        /// <param name="name">Name of the group</param>
        /// <param name="type">Type of group</param>
        public int AddSection(string name, TypeOfPropertyGroup type)
        {
            propertyControl.Items.Add(new SectionItem { Title = name, Image = GetImageFromTypeOfSection(type) });
            // The section is always added at the end, so the last index is returned. While the
            // designer's sample section is still present, the first call returns 1; after
            // ClearProperties it returns 0.
            return propertyControl.Items.Count - 1;
        }

        /// <summary>
        /// Add a new item in the specified group.
        /// </summary>
        /// <param name="sectionIndex">group index</param>
        /// <param name="name">item name</param>
        /// <param name="value">item value</param>
        /// <param name="unit">item unit</param>
        /// <param name="editable">if edition is possible or not</param>
        public void AddItem(int sectionIndex, string name, string value, string unit, bool editable)
        {
            // The index must name a section that already exists. With 2 sections, only 0 and 1
            // pass; any other value throws before a field is created.
            if (sectionIndex < 0 || sectionIndex >= propertyControl.Items.Count)
            {
                throw new ArgumentException("Bad section index parameter");
            }

            var item = new FieldItem { Name = name, Value = value, Unit = unit, IsEditable = editable };
            // The field is added at the end of the chosen section's field list.
            propertyControl.Items[sectionIndex].FieldItems.Add(item);
        }

        /// <summary>
        /// Remove all properties
        /// </summary>
        public void ClearProperties()
        {
            propertyControl.Items.Clear();
        }

        /// <summary>
        /// Select the specified property.
        /// </summary>
        /// <param name="sectionIndex">group index</param>
        /// <param name="itemIndex">item index</param>
        public void SelectItem(int sectionIndex, int itemIndex)
        {
            // The section is assigned before the item index. Neither value is checked here.
            propertyControl.SelectedSectionIndex = sectionIndex;
            propertyControl.SelectedIndex = itemIndex;
        }

        #endregion IConfigureSyringeTestParametersView Members

        #region Private methods

        /// <summary>
        /// Selected parameter changed hanlder
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="args">Event argument</param>
        private void SelectedParameterChangedHandler(object sender, EventArgs args)
        {
            // Both indexes are read from the property control when the change event fires, so
            // subscribers get the selection after it has moved.
            SelectedParameterChanged(this, new SelectedParameterChangedEventArgs(propertyControl.SelectedSectionIndex, propertyControl.SelectedIndex));
        }

        #endregion Private methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureSyringeTestParametersView));
            this.propertyControl = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.EditProperty();
            this.descriptionBox = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.InformationBox();
            this.SuspendLayout();

            this.propertyControl.BackColor = System.Drawing.Color.Transparent;
            ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SectionItem sectionItem1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SectionItem();
            ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.FieldItem fieldItem1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.FieldItem();
            fieldItem1.IsEditable = true;
            fieldItem1.Name = "Name";
            fieldItem1.Unit = "";
            fieldItem1.Value = "my app.";
            sectionItem1.FieldItems.Add(fieldItem1);
            sectionItem1.Image = ToutatisImage.Speed;
            sectionItem1.Title = "Application";
            this.propertyControl.Items.Add(sectionItem1);
            resources.ApplyResources(this.propertyControl, "propertyControl");
            this.propertyControl.Location = new System.Drawing.Point(5, 45);
            this.propertyControl.Size = new System.Drawing.Size(630, 325);
            this.propertyControl.Name = "propertyControl";
            this.propertyControl.SelectedSectionIndex = -1;
            this.descriptionBox.BackColor = System.Drawing.Color.Transparent;
            this.descriptionBox.BorderThickness = 1;
            this.descriptionBox.CornerRadius = 8;
            this.descriptionBox.ImageTextRelation = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ImageTextRelation.ImageOnLineFirstChar;
            resources.ApplyResources(this.descriptionBox, "descriptionBox");
            this.descriptionBox.Location = new System.Drawing.Point(5, 375);
            this.descriptionBox.Size = new System.Drawing.Size(630, 60);
            this.descriptionBox.MarginThickness = 0;
            this.descriptionBox.Name = "descriptionBox";
            this.descriptionBox.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.descriptionBox);
            this.Controls.Add(this.propertyControl);
            this.Name = "ConfigureSyringeTestParametersView";
            this.Controls.SetChildIndex(this.propertyControl, 0);
            this.Controls.SetChildIndex(this.descriptionBox, 0);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.EditProperty propertyControl;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.InformationBox descriptionBox;
    }
}
