/*
 * Shows maintenance tasks in one EditProperty list as titled, image-marked sections of named field
 * items, with an optional description box below the list. A presenter builds the list by calling
 * ClearProperties, then AddSection, passing the index it returns to AddItem for each field; it can
 * move the selection with SelectItem. Any selection change in the list is relayed as
 * SelectedTaskChanged, carrying the section and item indices read at that moment. Showing or
 * hiding the description resizes the list so the two do not overlap.
 */
using System;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using System.Windows.Forms;
using ToutatisImage = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// MaintenanceTasksEditorView
    /// </summary>
    public class MaintenanceTasksEditorView : View, IMaintananceTasksEditorView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.EditProperty taskControl;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.InformationBox descriptionBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var sectionItem1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SectionItem();
            var fieldItem1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.FieldItem();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenanceTasksEditorView));
            this.taskControl = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.EditProperty();
            this.descriptionBox = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.InformationBox();
            this.SuspendLayout();
            // 
            // taskControl
            // 
            this.taskControl.BackColor = System.Drawing.Color.Transparent;
            fieldItem1.IsEditable = true;
            fieldItem1.Name = "Name Task MM1234";
            fieldItem1.Unit = "Month(s)";
            fieldItem1.Value = "9ABCDEFGHIJKLMNOP";
            sectionItem1.FieldItems.Add(fieldItem1);
            sectionItem1.Image = ToutatisImage.Maintenance;
            sectionItem1.Title = "Task group";
            this.taskControl.Items.Add(sectionItem1);
            resources.ApplyResources(this.taskControl, "taskControl");
            this.taskControl.Location = new System.Drawing.Point(5, 45);
            this.taskControl.Size = new System.Drawing.Size(630, 390);
            this.taskControl.Name = "taskControl";
            this.taskControl.SelectedSectionIndex = -1;
            // 
            // descriptionBox
            // 
            this.descriptionBox.BackColor = System.Drawing.Color.Transparent;
            this.descriptionBox.BorderThickness = 1;
            this.descriptionBox.CornerRadius = 8;
            this.descriptionBox.ImageTextRelation = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ImageTextRelation.TopOfText;
            resources.ApplyResources(this.descriptionBox, "descriptionBox");
            this.descriptionBox.Location = new System.Drawing.Point(5, 375);
            this.descriptionBox.Size = new System.Drawing.Size(630, 60);
            this.descriptionBox.MarginThickness = 0;
            this.descriptionBox.Name = "descriptionBox";
            this.descriptionBox.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MiddleBold;
            // 
            // MaintenanceTasksEditorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.descriptionBox);
            this.Controls.Add(this.taskControl);
            this.Name = "MaintenanceTasksEditorView";
            this.Controls.SetChildIndex(this.taskControl, 0);
            this.Controls.SetChildIndex(this.descriptionBox, 0);
            this.ResumeLayout(false);
        }
        #endregion

        public MaintenanceTasksEditorView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            SendKeyDownToCurrentSelectableControl = true;
            // With forwarding on, key presses go to the task list, so arrow keys act on its
            // sections and items.
            CurrentSelectableControl = taskControl;
            taskControl.SelectedIndexChanged += SelectedTaskChangedHandler;
            //Default value
            descriptionBox.Text = String.Empty;
        }

        public event EventHandler<SelectedTaskChangedEventArgs> SelectedTaskChanged;

        /// <summary>
        /// Get/Set the task description text
        /// </summary>
        public string Description
        {
            get { return descriptionBox.Text; }
            set { descriptionBox.Text = value; }
        }
        /// <summary>
        /// Show/Hide the task description
        /// </summary>
        public bool DescriptionVisible
        {
            get { return descriptionBox.Visible; }
            set
            {
                descriptionBox.Visible = value;
                // The list keeps its width and gives up the box height plus a 7 px gap. With the
                // 60 px box, 390 - (60 + 7) = 323, so the list spans y 45 to 368 and the box
                // starts at 375. When the box is hidden, the list returns to 390 and reaches y
                // 435, over the box's place.
                taskControl.Size = (value) ? new System.Drawing.Size(taskControl.Size.Width, 390 - (descriptionBox.Height + 7)) : new System.Drawing.Size(taskControl.Size.Width, 390);
            }
        }

        /// <summary>
        /// Get the image from the twin enum type of section.
        /// </summary>
        /// <param name="typeOfPropertyGroup">Input type of section.</param>
        /// <returns>An image.</returns>
        private static ToutatisImage GetImageFromTypeOfSection(TypeOfTaskGroup typeOfPropertyGroup)
        {
            // Several group types share an image: both input-level kinds map to one, and the
            // replace, isolate and flush kinds to another. Any other value gets NoImage.
            switch (typeOfPropertyGroup)
            {
                case TypeOfTaskGroup.InputLevel:
                case TypeOfTaskGroup.InputLevelWithPooling:
                    return ToutatisImage.InputLevel;
                case TypeOfTaskGroup.Replace:
                case TypeOfTaskGroup.Isolate:
                case TypeOfTaskGroup.Flush:
                    return ToutatisImage.MaintenanceProgress;
                case TypeOfTaskGroup.Physical:
                    return ToutatisImage.MeasurePhysical;
                case TypeOfTaskGroup.Chemical:
                    return ToutatisImage.ChemicalAdditives;
                default:
                    return ToutatisImage.NoImage;
            }
        }

        #region IMaintananceTasksEditorView Members

        /// <summary>
        /// Add a new section
        /// </summary>
        /// <param name="name">Title of the section</param>
        /// <param name="type">Type of section</param>
        /// <returns>return the index of the section that has been added</returns>
        public int AddSection(string name, TypeOfTaskGroup type)
        {
            taskControl.Items.Add(new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SectionItem() { Title = name, Image = GetImageFromTypeOfSection(type) });
            // The new section is last, so its index is Count - 1. The designer already adds one
            // section, so unless ClearProperties is called first, the first added section gets
            // index 1, not 0.
            return taskControl.Items.Count - 1;
        }


        /// <summary>
        /// Add an item in a section
        /// </summary>
        /// <param name="sectionIndex">Section index</param>
        /// <param name="name">Name of the item</param>
        /// <param name="value">Value of the item</param>
        /// <param name="unit">Unit of the item</param>
        /// <param name="editable">True if the item value is editable</param>
        public void AddItem(int sectionIndex, string name, string value, string unit, bool editable)
        {
            // Only the index of an existing section is accepted. With two sections, 0 and 1 are
            // valid, while 2 or -1 throws ArgumentException.
            if (sectionIndex >= 0 && sectionIndex < taskControl.Items.Count)
            {
                var item = new FieldItem(425, 175) { Name = name, Value = value, Unit = unit, IsEditable = editable };
                taskControl.Items[sectionIndex].FieldItems.Add(item);
            }
            else throw new ArgumentException("Bad section index parameter");
        }

        /// <summary>
        /// Clear all propperties
        /// </summary>
        public void ClearProperties()
        {
            // Removes every section with its field items, so indices returned by earlier
            // AddSection calls no longer apply.
            taskControl.Items.Clear();
        }

        /// <summary>
        /// Select the property
        /// </summary>
        /// <param name="sectionIndex">Section index</param>
        /// <param name="itemIndex">Item index</param>
        public void SelectItem(int sectionIndex, int itemIndex)
        {
            // Takes the same section and item index pair that SelectedTaskChanged reports, setting
            // the section before the item.
            taskControl.SelectedSectionIndex = sectionIndex;
            taskControl.SelectedIndex = itemIndex;
        }

        #endregion

        private void SelectedTaskChangedHandler(object sender, EventArgs args)
        {
            // Reads both indices from the list when its selection changes, so subscribers get the
            // position after the change.
            SelectedTaskChanged.Invoke(this,
                new SelectedTaskChangedEventArgs(taskControl.SelectedSectionIndex, taskControl.SelectedIndex));
        }
    }
}
