using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class ApplicationEditorView
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne pas modifier 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            var sectionItem1 = new SectionItem();
            var fieldItem1 = new FieldItem();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (ApplicationEditorView));
            this.propertyControl = new EditProperty();
            this.descriptionBox = new InformationBox();
            this.SuspendLayout();
            // 
            // propertyControl
            // 
            this.propertyControl.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            fieldItem1.IsEditable = true;
            fieldItem1.Name = "Name";
            fieldItem1.Unit = "";
            fieldItem1.Value = "my app.";
            sectionItem1.FieldItems.Add(fieldItem1);
            sectionItem1.Image = ToutatisImage.SoftwareActive;
            sectionItem1.Title = "Application";
            this.propertyControl.Items.Add(sectionItem1);
            resources.ApplyResources(this.propertyControl, "propertyControl");
            this.propertyControl.Location = new System.Drawing.Point(5, 45);
            this.propertyControl.Size = new System.Drawing.Size(630, 325);
            this.propertyControl.Name = "propertyControl";
            this.propertyControl.SelectedSectionIndex = -1;
            // 
            // descriptionBox
            // 
            this.descriptionBox.BackColor = System.Drawing.Color.Transparent;
            this.descriptionBox.BorderThickness = 1;
            this.descriptionBox.CornerRadius = 8;
            this.descriptionBox.ImageTextRelation = ImageTextRelation.ImageNearText;
            resources.ApplyResources(this.descriptionBox, "descriptionBox");
            this.descriptionBox.Location = new System.Drawing.Point(5, 375);
            this.descriptionBox.Size = new System.Drawing.Size(630, 60);
            this.descriptionBox.MarginThickness = 0;
            this.descriptionBox.Name = "descriptionBox";
            this.descriptionBox.TextFont = ToutatisFont.Medium;
            // 
            // ApplicationEditorView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.descriptionBox);
            this.Controls.Add(this.propertyControl);
            this.Name = "ApplicationEditorView";
            this.Controls.SetChildIndex(this.propertyControl, 0);
            this.Controls.SetChildIndex(this.descriptionBox, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private EditProperty propertyControl;
        private InformationBox descriptionBox;
    }
}
