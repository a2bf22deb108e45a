/*
 * Shows a step's results as a vertical stack of coloured labels inside a rounded panel, kept in
 * step with the Items collection. An item with only one text gets one label 45 high. An item with
 * both texts gets a main label and then a secondary label, each 30 high. Every label holds its
 * item in Tag so that later updates and removals can find it. The collection's Updated event
 * drives the add, insert, update and remove methods; each one adjusts the stack height by hand and
 * then re-rounds the corners. Changes to the label stack pause animation and restart it so the
 * speed matches the new label count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// This class shows coloured results to the user once a step is completed.
    /// For number results, the number should be formatted into strings first
    /// according to the step's Format string and then assigned to the Result property.
    /// </summary>
    public class ResultBox : UserControl
    {
        /// <summary>
        /// Where the components of the result box are held.
        /// </summary>
        private readonly IContainer components;
        private UIElementPanelControl uiElementPanelControl1;
        private UIStackPanel uiControlStack;
        ToutatisFont _mainResultTextFont;
        ToutatisFont _secondaryResultTextFont;

        /// <summary>
        /// Shared by all instances; the constructor takes this counter's value before incrementing
        /// it, so the first control created gets id 0.
        /// </summary>
        private static int _instancesCreated;
        private static int _instancesDisposed;
        private readonly int _instanceId;
        /// <summary>
        /// True between StartAnimation and StopAnimation, so repeated calls to either do nothing.
        /// AddControl, InsertControl and RemoveControl read it to restore animation after they
        /// rebuild labels.
        /// </summary>
        bool _animationStarted;

        #region UI
        protected override void Dispose(bool disposing)
        {
            // Counts every Dispose call, whether disposing is true or false.
            ++_instancesDisposed;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The stack takes the box's width and starts 5 high. Each label added later increases its Height by the
        /// label's own height, and the Clear path sets it back to 5.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl1 = new UIElementPanelControl();
            this.uiControlStack = new UIStackPanel();
            this.uiElementPanelControl1.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl1
            // 
            this.uiElementPanelControl1.BackColor = Color.Transparent;
            this.uiElementPanelControl1.Children.Add(this.uiControlStack);
            this.uiElementPanelControl1.Dock = DockStyle.Fill;
            this.uiElementPanelControl1.Name = "uiElementPanelControl1";
            this.uiElementPanelControl1.Size = new Size(160, 80);
            // 
            // uiControlStack
            // 
            this.uiControlStack.EnableScroll = false;
            this.uiControlStack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, 0, 0, 0, 0, 160, 5);
            this.uiControlStack.Name = "uiControlStack";
            this.uiControlStack.RoundedCornerRadius = 10;
            this.uiControlStack.Padding = new Thickness(3);
            this.uiControlStack.ScrollBarsVisibility = ScrollBars.None;
            // 
            // ResultBox
            // 
            AutoScaleDimensions = new SizeF(96.0F, 96.0F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(this.uiElementPanelControl1);
            Name = "ResultBox";
            Size = new Size(160, 80);
            this.uiElementPanelControl1.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Result box constructor
        /// </summary>
        public ResultBox()
        {
            // The id is taken before InitializeComponent, so the count goes up even if building
            // the controls fails.
            _instanceId = _instancesCreated++;
            InitializeComponent();

            // Labels are created only from the collection's Updated events, so the handler must be
            // attached before anything is added.
            Items = new ItemsCollection<ResultItem>();
            Items.Updated += ItemsUpdatedHandler;

            // These setters run UpdateFont, which finds no children yet. The values are the
            // defaults that the ShouldSerialize and Reset methods compare against.
            MainResultTextFont = ToutatisFont.LargeBold; 
            SecondaryResultTextFont = ToutatisFont.Medium;
        }
        #endregion

        #region Properties

        /// <summary>
        /// List of visual results displayed by the control
        /// </summary>
        public ItemsCollection<ResultItem> Items { get; private set; }

        /// <summary>
        /// Main result text font. May need to be set if the value <see cref="Font" /> 
        /// property should be exceeded.
        /// </summary>
        public ToutatisFont MainResultTextFont
        {
            get { return _mainResultTextFont; }
            set
            {
                // Assigning the same font again returns early, so the labels are not walked for
                // nothing.
                if (_mainResultTextFont == value) { return; }
                _mainResultTextFont = value;

                UpdateFont();
            }
        }

        /// <summary>
        /// Secondary result text font. May need to be set if the value <see cref="Font" /> 
        /// property should be exceeded.
        /// </summary>
        public ToutatisFont SecondaryResultTextFont
        {
            get { return _secondaryResultTextFont; }
            set
            {
                if (_secondaryResultTextFont == value) { return; }
                _secondaryResultTextFont = value;

                UpdateFont();
            }
        }
        #endregion

        #region public API
        /// <summary>
        /// Starts animation.
        /// </summary>
        public void StartAnimation()
        {
            if (_animationStarted) { return; } // don't start animation it's already started

            _animationStarted = true;

            // Only labels whose text equals their item's SecondaryResultText are picked. This
            // covers a lone secondary label and the second label of a pair, and normally leaves
            // out main-result labels.
            var labelsToAnimate =
                (from label in uiControlStack.Children.OfType<UIAnimatedLabel>()
                    where !label.IsDisposed
                    let resultItem = label.Tag as ResultItem
                    where resultItem != null && label.Text == resultItem.SecondaryResultText
                    select label).ToArray();

            int speed;
            // More animated labels get a smaller speed value: 0 to 2 labels use 1200, 3 use 900,
            // and 4 or more use 600.
            switch (labelsToAnimate.Length)
            {
                case 0:
                case 1:
                case 2:
                    speed = 1200;
                    break;
                case 3:
                    speed = 900;
                    break;
                default:
                    speed = 600;
                    break;
            }

            foreach (var label in labelsToAnimate)
            {
                label.AnimationSpeed = speed;
                label.StartAnimation();
            }
        }

        /// <summary>
        /// Stops animation
        /// </summary>
        public void StopAnimation()
        {
            if (!_animationStarted) { return; }

            _animationStarted = false;

            // Every undisposed animated label is reset, including main-result labels that
            // StartAnimation never started.
            foreach (var label in
                            from child in uiControlStack.Children.OfType<UIAnimatedLabel>()
                            where !child.IsDisposed
                            select child)
            {
                label.ResetTextPosition();
            }
        }
        #endregion

        #region Events
        private void ItemsUpdatedHandler(object sender, ItemCollectionUpdatedEventArgs<ResultItem> args)
        {
            // Each collection change is applied to the label stack; the event's Item and Index
            // decide which labels are affected.
            switch (args.UpdateType)
            {
                case CollectionUpdateType.Add:
                    AddControl(args.Item);
                    break;
                case CollectionUpdateType.Insert:
                    InsertControl(args.Index, args.Item);
                    break;
                case CollectionUpdateType.Update:
                    UpdateControl(args.Item);
                    break;
                case CollectionUpdateType.RemoveAt:
                case CollectionUpdateType.Remove:
                    RemoveControl(args.Item);
                    break;
                case CollectionUpdateType.Clear:
                    // Clearing the flag here means later adds do not restart animation until
                    // StartAnimation is called again.
                    StopAnimation();
                    for (int i = 0; i < uiControlStack.Children.Count; i++)
                    {
                        uiControlStack.Children[i].Dispose();
                    }
                    uiControlStack.Children.Clear();
                    // Back to the starting height from InitializeComponent, because heights are
                    // kept by adding and subtracting each label's height.
                    uiControlStack.Height = 5;
                    break;
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Updates fonts of the controls on current object
        /// </summary>
        private void UpdateFont()
        {
            if (uiControlStack == null || uiControlStack.Children == null)
            {
                return;
            }

            // The walk relies on pair order. A label whose item has main text is taken as the main
            // label; if that item also has secondary text, the next child is its secondary label
            // and gets the secondary font.
            for (int i = 0; i < uiControlStack.Children.Count; i++)
            {
                var control = uiControlStack.Children[i] as UIControl;
                if (control == null || control.IsDisposed)
                {
                    continue;
                }
                var resultItem = control.Tag as ResultItem;
                if (resultItem == null)
                {
                    continue;
                }

                // secondary result is always there - it is either label for main result or actual second result
                Font secondaryTextFont = FontConfiguration.GetFont(SecondaryResultTextFont);

                if (string.IsNullOrEmpty(resultItem.MainResultText)) // then secondary result holds all
                {
                    if (secondaryTextFont != null)
                    {
                        control.Font = secondaryTextFont;
                    }
                }
                else
                {
                    Font mainTextFont = FontConfiguration.GetFont(MainResultTextFont);
                    if (mainTextFont != null)
                    {
                        control.Font = mainTextFont;
                    }

                    // now goto next control if exists - it should be second
                    if (!string.IsNullOrEmpty(resultItem.SecondaryResultText))
                    {
                        // Skipping ahead keeps the secondary label of a pair from being seen as a
                        // main label on the next pass, which would give it the main font.
                        ++i;
                        control = uiControlStack.Children[i] as UIControl;
                        if (control != null && !control.IsDisposed && secondaryTextFont != null)
                        {
                            control.Font = secondaryTextFont;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Method for assigning rounded rectangle corner radius -> removes corners at joins
        /// </summary>
        private void AssignCornerRadius()
        {
            // One label gets all corners rounded. Otherwise the first label gets top corners, the
            // last gets bottom corners and the middle ones get none, so the stack reads as one
            // box. For example, three labels get Top, None, Bottom.
            int counter = 0;
            foreach (UIControl label in uiControlStack.Children)
            {
                RoundedCornerStyles cornerStyles = RoundedCornerStyles.None;
                if (counter == 0 && uiControlStack.Children.Count == 1)
                {
                    cornerStyles = label.RoundedCornerStyles = RoundedCornerStyles.All;
                }
                else if (counter == 0)
                {
                    cornerStyles = label.RoundedCornerStyles = Constants.TopCorner;
                }
                else if (counter == uiControlStack.Children.Count - 1)
                {
                    cornerStyles = label.RoundedCornerStyles = Constants.BottomCorner;
                }
                label.RoundedCornerRadius = 8;
                label.RoundedCornerStyles = cornerStyles; // this is important to set it like this
                ++counter;
            }
        }

        /// <summary>
        /// Method for creating label (#1 or #2)
        /// </summary>
        /// <param name="isMainResult">Indicates whether label is for main result, true - main result, false - secondary result</param>
        /// <param name="resultItem">Result item which indicates result.</param>
        /// <param name="isSingleLabel">Indicates whether this is a single label in stack.</param>
        /// <returns>UIControl instance</returns>
        UIControl CreateResultItemContainer(bool isMainResult, ResultItem resultItem, bool isSingleLabel)
        {
            // The remove, update, animation and font methods find a label by its item in Tag, so
            // every label must carry it.
            var label = new UIAnimatedLabel
            {
                AutoSize = false,
                TextAlignment = Alignment.TopLeft,
                Tag = resultItem,
                AnimationType = AnimationType.WritingText,
                AnimationSpeed = 1500
            };
            if (isMainResult)
            {
                label.Text = resultItem.MainResultText;
                label.Font = FontConfiguration.GetFont(MainResultTextFont);
            }
            else
            {
                label.Text = resultItem.SecondaryResultText;
                label.Font = FontConfiguration.GetFont(SecondaryResultTextFont);
            }
            // Width leaves a 10 pixel margin inside the control. Height is 45 for a lone label and
            // 30 for each label of a pair, so a pair totals 60. UpdateControl restores these same
            // numbers when it turns a lone label into part of a pair, or back.
            int labelWidth = this.Width - 10;
            int labelHeight = isSingleLabel ? 45 : 30;
            label.Layout = new ElementLayout(HAlignment.Center, VAlignment.Stretch, 0, 0, 0, 0, labelWidth, labelHeight);
            // Both labels of a pair are coloured from the same item status.
            AssignColor(label, resultItem.Status);
            return label;
        }

        /// <summary>
        /// Assigns color to the provided label
        /// </summary>
        /// <param name="control">Control to assign color</param>
        /// <param name="resultStatus">Indicates which color is to assign (according to the status)</param>
        static void AssignColor(UIControl control, ResultStatus resultStatus)
        {
            // UpdateControl calls this with a null second control when an item keeps a single
            // label. A status not listed below leaves the control's colours unchanged.
            if (control == null || control.IsDisposed)
            {
                return;
            }

            switch (resultStatus)
            {
                case ResultStatus.Ok:
                    control.BackColor = Constants.ColorOk;
                    control.BorderColor = Constants.ColorOk;
                    control.ForeColor = Constants.GarlaviaWhite;
                    break;
                case ResultStatus.Warning:
                    control.BackColor = Constants.ColorWarning;
                    control.BorderColor = Constants.ColorWarning;
                    control.ForeColor = Constants.GarlaviaBlack;
                    break;
                case ResultStatus.Error:
                    control.BackColor = Constants.ColorError;
                    control.BorderColor = Constants.ColorError;
                    control.ForeColor = Constants.GarlaviaWhite;
                    break;
                case ResultStatus.Action:
                    control.BackColor = Constants.ColorAction;
                    control.BorderColor = Constants.ColorAction;
                    control.ForeColor = Constants.GarlaviaWhite;
                    break;
            }
        }
        /// <summary>
        /// Removes (old) element from result collection
        /// </summary>
        /// <remarks>
        /// This method, when invoked, also recalculates height of the panel!
        /// </remarks>
        /// <param name="resultItem">Result item to remove</param>
        private void RemoveControl(ResultItem resultItem)
        {
            // Animation is paused while labels are removed, then restarted so the speed is worked
            // out for the smaller label count.
            SuspendLayout();
            var isAnimated = _animationStarted;
            if (isAnimated) { StopAnimation(); }

            for (int i = 0; i < uiControlStack.Children.Count; ++ i)
            {
                var label = (UIControl)uiControlStack.Children[i];
                // Matching uses the item's Equals against each Tag, so both labels of a pair are
                // removed. Stepping i back after a removal keeps the label that shifts into slot i
                // from being skipped.
                if (resultItem.Equals(label.Tag))
                {
                    uiControlStack.Height -= label.Height;
                    uiControlStack.Children.Remove(label);
                    label.Dispose();
                    --i;
                }
            }

            AssignCornerRadius();
            if (isAnimated) { StartAnimation(); }
            ResumeLayout();
        }
        /// <summary>
        ///  Inserts new element into result collection
        /// </summary>
        /// <remarks>
        /// This method, when invoked, also recalculates height of the panel!
        /// </remarks>
        /// <param name="index">Index where new item should be placed</param>
        /// <param name="resultItem">Result item to insert</param>
        private void InsertControl(int index, ResultItem resultItem)
        {
            // An item with no text gets no label. Such items sit in Items with no child in the
            // stack, and the index mapping below counts them as zero.
            if (string.IsNullOrEmpty(resultItem.MainResultText) && string.IsNullOrEmpty(resultItem.SecondaryResultText)) { return; }
            SuspendLayout();
            var isAnimated = _animationStarted;
            if (isAnimated) { StopAnimation(); } // first sotp animation if it's started and only then add a new control

            // find index (because index requested does not correspond to index in the controls array)
            int cntrlIndex = 0;
            // Item and child indexes differ because each earlier item owns zero, one or two
            // labels. For example, items (main and secondary) and (main only) before index 2 give
            // child slot 3. This assumes earlier items already have labels that match their
            // current texts.
            for (int i = 0; i < index; i++)
            {
                if (!string.IsNullOrEmpty(Items[i].MainResultText))
                {
                    cntrlIndex++;
                }
                if (!string.IsNullOrEmpty(Items[i].SecondaryResultText))
                {
                    cntrlIndex++;
                }
            }

            if (string.IsNullOrEmpty(resultItem.SecondaryResultText)) // insert **only** main text
            {
                UIControl resLabel = CreateResultItemContainer(true, resultItem, true);
                uiControlStack.Children.Insert(cntrlIndex, resLabel);
                uiControlStack.Height += resLabel.Height;
            }
            else if (string.IsNullOrEmpty(resultItem.MainResultText)) // insert **only** secondary text
            {
                UIControl secLabel = CreateResultItemContainer(false, resultItem, true);
                uiControlStack.Children.Insert(cntrlIndex, secLabel);
                uiControlStack.Height += secLabel.Height;
            }
            else // insert both
            {
                // cntrl index stays unmodofied - we just want to insert first main and then secondary at cntrlIndex
                UIControl mainLabel = CreateResultItemContainer(true, resultItem, false);
                uiControlStack.Children.Insert(cntrlIndex, mainLabel);

                UIControl secondLabel = CreateResultItemContainer(false, resultItem, false);
                uiControlStack.Children.Insert(cntrlIndex + 1, secondLabel);
                // A pair adds 60 to the stack height, against 45 for a single label.
                uiControlStack.Height += mainLabel.Height + secondLabel.Height; // it will be calculated twice, but this is ok (in this case)
            }
            AssignCornerRadius();

            if (isAnimated)
            {
                StartAnimation();
            }
            ResumeLayout();
        }

        /// <summary>
        /// Adds new element into result collection
        /// </summary>
        /// <remarks>
        /// This method, when invoked, also recalculates height of the panel!
        /// </remarks>
        /// <param name="resultItem">Result item to add</param>
        private void AddControl(ResultItem resultItem)
        {
            // Same rules as InsertControl, except the labels are appended at the end of the stack,
            // so no index mapping is needed.
            if (string.IsNullOrEmpty(resultItem.MainResultText) && string.IsNullOrEmpty(resultItem.SecondaryResultText)) { return; }
            SuspendLayout();
            var isAnimated = _animationStarted;
            // Animation must be paused before the new labels go in; the restart then counts them
            // when it chooses the speed.
            if (isAnimated) { StopAnimation(); } // first sotp animation if it's started and only then add a new control
            
            if (string.IsNullOrEmpty(resultItem.SecondaryResultText)) // add **only** main text
            {
                UIControl resLabel = CreateResultItemContainer(true, resultItem, true);
                uiControlStack.Children.Add(resLabel);
                uiControlStack.Height += resLabel.Height;
            }
            else if (string.IsNullOrEmpty(resultItem.MainResultText)) // add **only** secondary text
            {
                UIControl secLabel = CreateResultItemContainer(false, resultItem, true);
                uiControlStack.Children.Add(secLabel);
                uiControlStack.Height += secLabel.Height;
            }
            else // add both
            {
                UIControl mainLabel = CreateResultItemContainer(true, resultItem, false);
                uiControlStack.Children.Add(mainLabel);

                UIControl secondLabel = CreateResultItemContainer(false, resultItem, false); 
                uiControlStack.Children.Add(secondLabel);
                uiControlStack.Height += mainLabel.Height + secondLabel.Height; 
            }
            AssignCornerRadius();

            if (isAnimated)
            {
                StartAnimation();
            }
            ResumeLayout();
        }

        /// <summary>
        /// Method for updating controls
        /// </summary>
        /// <param name="resultItem">REsult which needs to be updataed</param>
        /// <exception cref="ArgumentOutOfRangeException">Method provided empty result!</exception>
        private void UpdateControl(ResultItem resultItem)
        {
            SuspendLayout();

            // first find controls which need update
            UIControl firstControl = null;
            UIControl secondControl = null;
            // Collects up to two labels tagged with this item, in stack order: the first is the
            // lone label or the main label of a pair, and the second is the secondary label.
            for (int i = 0; i < uiControlStack.Children.Count; ++ i)
            {
                var label = (UIControl)uiControlStack.Children[i];
                if (!resultItem.Equals(label.Tag))
                    continue;

                if (firstControl == null)
                {
                    firstControl = label;
                    continue;
                }

                secondControl = label;
                break;
            }

            // An item that had no labels gets them now, placed as an insert at its own index.
            if (firstControl == null &&
                (!string.IsNullOrEmpty(resultItem.MainResultText) || !string.IsNullOrEmpty(resultItem.SecondaryResultText)))
            {
                InsertControl(Items.IndexOf(resultItem), resultItem);
                ResumeLayout();
                return;
            }

            // remember first control position
            int firtsControlPosition = uiControlStack.Children.GetChildIndex(firstControl);


            // actual check
            if (string.IsNullOrEmpty(resultItem.MainResultText))
            {
                // should contain at least secondary text
                if (string.IsNullOrEmpty(resultItem.SecondaryResultText))
                {
                    // An item that now has no text throws only if it still has labels; an item
                    // that never had labels is left as it is.
                    if (firstControl != null)
                    {
                        throw new ArgumentOutOfRangeException("resultItem", "Update with empty result item!");
                    }
                }
                else
                {
                    // update existing
                    if (firstControl != null)
                    {
                        firstControl.Text = resultItem.SecondaryResultText;
                        firstControl.Font = FontConfiguration.GetFont(SecondaryResultTextFont);
                    }

                    // remove if needed
                    if (secondControl != null)
                    {
                        // The remaining label becomes a lone label, so it grows from 30 to 45. The
                        // stack height is corrected by that change and then loses the removed
                        // label's 30, so a pair of 60 becomes 45.
                        uiControlStack.Height -= firstControl.Height;
                        firstControl.Height = 45; // i know it is 45
                        uiControlStack.Height += firstControl.Height;

                        uiControlStack.Height -= secondControl.Height;
                        uiControlStack.Children.Remove(secondControl);
                        secondControl.Dispose();
                        secondControl = null;
                    }
                }
            }
            else if (string.IsNullOrEmpty(resultItem.SecondaryResultText))
            {
                // Main text only: the first label is reused for the main text and font, and any
                // second label is removed as in the branch above.
                if (firstControl != null)
                {
                    firstControl.Text = resultItem.MainResultText;
                    firstControl.Font = FontConfiguration.GetFont(MainResultTextFont);
                }

                // remove eventual second control
                if (secondControl != null)
                {
                    uiControlStack.Height -= firstControl.Height;
                    firstControl.Height = 45; // i know it is 45
                    uiControlStack.Height += firstControl.Height;

                    uiControlStack.Height -= secondControl.Height;
                    uiControlStack.Children.Remove(secondControl);
                    secondControl.Dispose();
                    secondControl = null;
                }
            }
            else // update both
            {
                if (firstControl != null)
                {
                    // If the item used to show only secondary text, its lone label is reused here
                    // as the main label and a new secondary label is added after it.
                    firstControl.Text = resultItem.MainResultText;
                    firstControl.Font = FontConfiguration.GetFont(MainResultTextFont);
                }

                // think about placement of secondary text (which should be on second position)
                if (secondControl == null) // not found, need to add it
                {
                    if (firstControl != null)
                    {
                        // The lone label shrinks from 45 to 30 to join a pair. With the new
                        // 30-high secondary label, the stack grows by 15 in total.
                        uiControlStack.Height -= firstControl.Height;
                        firstControl.Height = 30; // i know it is 30
                        uiControlStack.Height += firstControl.Height;
                    }

                    secondControl = CreateResultItemContainer(false, resultItem, false);
                    uiControlStack.Children.Insert(firtsControlPosition + 1, secondControl);
                    uiControlStack.Height += secondControl.Height;
                }
                else // update existing
                {
                    // Only the text changes; the existing secondary label keeps its font and
                    // position.
                    secondControl.Text = resultItem.SecondaryResultText;
                }
            }
            // The status may have changed, so both labels are recoloured. Animation is not paused
            // or restarted on an update.
            AssignCornerRadius();
            AssignColor(firstControl, resultItem.Status);
            AssignColor(secondControl, resultItem.Status);
            ResumeLayout();
        }
        #endregion
        #region Property serializing methods
        /// <summary>
        /// Method for detecting the need for stroing MainResultTextFont property in .Designer source file
        /// </summary>
        /// <returns>True - if value is changed, False otherwise</returns>
        private bool ShouldSerializeMainResultTextFont()
        {
            // Reports whether the main font differs from the constructor default, LargeBold; the
            // Reset method below restores that default.
            return MainResultTextFont != ToutatisFont.LargeBold;
        }

        /// <summary>
        ///  Method for resetting MainResultTextFont property
        /// </summary>
        private void ResetMainResultTextFont()
        {
            MainResultTextFont = ToutatisFont.LargeBold;
        }

        /// <summary>
        /// Method for detecting the need for stroing SecondaryResultTextFont property in .Designer source file
        /// </summary>
        /// <returns>True if value is changed, False otherwise</returns>
        private bool ShouldSerializeSecondaryResultTextFont()
        {
            // Reports whether the secondary font differs from the constructor default, Medium; the
            // Reset method below restores that default.
            return SecondaryResultTextFont != ToutatisFont.Medium;
        }

        /// <summary>
        ///  Method for resetting SecondaryResultTextFont property
        /// </summary>
        private void ResetSecondaryResultTextFont()
        {
            SecondaryResultTextFont = ToutatisFont.Medium;
        }
        #endregion
    }
}
