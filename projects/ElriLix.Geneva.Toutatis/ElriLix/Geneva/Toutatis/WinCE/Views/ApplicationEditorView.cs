/*
 * Shows a list of property sections in an EditProperty control, with a description box below it.
 * Callers fill it through the IApplicationEditorView members: AddSection returns each new
 * section's index, and AddItem uses that index to place field items. SelectItem moves the
 * selection. Any selection change in the control is passed on as SelectedParameterChanged,
 * carrying the section index and the item index. Description reads and writes the description box
 * text directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class ApplicationEditorView : View, IApplicationEditorView
    {
        public ApplicationEditorView(ILogger logger, ISoundsPlayer player)  : base (logger, player)
        {
            InitializeComponent();

            SendKeyDownToCurrentSelectableControl = true;
            CurrentSelectableControl = propertyControl;
            
            // Handle selected parameter changed
            propertyControl.SelectedIndexChanged += SelectedParameterChangedHandler;
            descriptionBox.Text = string.Empty;
        }

        #region IApplicationEditorView members
        public event EventHandler<SelectedParameterChangedEventArgs> SelectedParameterChanged;

        public string Description
        {
            get { return descriptionBox.Text; }
            set { descriptionBox.Text = value; }
        }

        /// <summary>
        /// Some group types share an image: Renbevik and System both give SoftwareActive, and
        /// Floating and Other both give Question. Any value that is not listed gives Unknown.
        /// </summary>
        private static ToutatisImage GetImageFromTypeOfSection(TypeOfPropertyGroup typeOfPropertyGroup)
        {
            switch (typeOfPropertyGroup)
            {
                case TypeOfPropertyGroup.Assembly:
                    return ToutatisImage.Database;
                    
                case TypeOfPropertyGroup.Datalog:
                    return ToutatisImage.List;

                case TypeOfPropertyGroup.Key:
                    return ToutatisImage.Key;

                case TypeOfPropertyGroup.Renbevik:
                    return ToutatisImage.SoftwareActive;

                case TypeOfPropertyGroup.External:
                    return ToutatisImage.DynamicProperty;

                case TypeOfPropertyGroup.Method:
                    return ToutatisImage.Document;

                case TypeOfPropertyGroup.Floating:
                case TypeOfPropertyGroup.Other:
                    return ToutatisImage.Question;

                case TypeOfPropertyGroup.System:
                    return ToutatisImage.SoftwareActive;

                default:
                    return ToutatisImage.Unknown;
            }
        }


        /// <summary>
        /// The returned index is Count - 1 after the add. InitializeComponent already puts a sample
        /// "Application" section in Items, so the first call returns 1 unless ClearProperties runs
        /// first.
        /// </summary>
        public int AddSection(string name, TypeOfPropertyGroup type)
        {
            propertyControl.Items.Add(new SectionItem
                                          {
                                              Title = name,
                                              Image = GetImageFromTypeOfSection(type)
                                          });

            return propertyControl.Items.Count - 1;
        }

        public void AddItem(int sectionIndex, string name, string value, string unit, bool editable)
        {

            // Valid indexes run from 0 to Count - 1. For example, with two sections, index 2 or -1
            // throws an ArgumentException before any item is built.
            if (sectionIndex < 0 || sectionIndex >= propertyControl.Items.Count)
            {
                throw new ArgumentException("Bad section index parameter");
            }

            FieldItem fieldItem = new FieldItem
                                      {
                                          Name = name, 
                                          Value = value, 
                                          Unit = unit,
                                          IsEditable = editable,
                                      };

            propertyControl.Items[sectionIndex].FieldItems.Add(fieldItem);
        }

        public void ClearProperties()
        {
            // This also removes the sample section added by InitializeComponent, so section
            // indexes restart at 0.
            propertyControl.Items.Clear();
        }

        /// <summary>
        /// Both indexes go straight to the control. Unlike AddItem, no range check is made here.
        /// </summary>
        public void SelectItem(int sectionIndex, int itemIndex)
        {
            propertyControl.SelectedSectionIndex = sectionIndex;
            propertyControl.SelectedIndex = itemIndex;
        }
        #endregion

        /// <summary>
        /// Reads both indexes from the control at the moment of the change, so they reflect the new
        /// selection.
        /// </summary>
        private void SelectedParameterChangedHandler(object sender, EventArgs args)
        {

            SelectedParameterChanged(this,
                                     new SelectedParameterChangedEventArgs(propertyControl.SelectedSectionIndex,
                                                                           propertyControl.SelectedIndex));
        }
    }
}
