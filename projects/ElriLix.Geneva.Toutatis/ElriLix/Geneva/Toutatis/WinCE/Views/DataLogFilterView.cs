/*
 * Builds a filter screen for logged results with four vertically navigated choice lists: result
 * type, application, date and operator. The constructor fills the result type and date lists from
 * enum descriptions, while the application and operator lists stay disabled until a caller
 * supplies names through their setters. The properties translate between list text and values:
 * descriptions are parsed back to enums with a default, and the localized "all" entry maps to an
 * empty string. Choosing electrode calibration or syringe verification disables the application
 * and operator lists.
 */
using System;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System.Collections.Generic;

    public partial class DataLogFilterView : View, IDataLogFilterView
    {
        /// <summary>
        /// Localized text of the first entry in the application and operator lists; getters turn it
        /// into an empty string, and setters turn an empty string back into it.
        /// </summary>
        readonly string _all;

        public DataLogFilterView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            // Result types can be selected from a constant list
            foreach (var resultTypeChoice in
                from Enum resultTypeChoice in EnumHelper.Enumerate(ResultType.SampleAnalysis) 
                where (ResultType) resultTypeChoice != ResultType.ElectrodeCalibration 
                select resultTypeChoice)
            {
                // Electrode calibration is left out here; AddElectrodeCalibration can append it
                // later, after all the others.
                choiceListResultType.Items.Add(EnumHelper.GetDescription(resultTypeChoice));
            }
            // The same for date
            foreach (var dateFilterChoiceType in 
                from Enum dateFilterChoiceType in
                    EnumHelper.Enumerate(DateFilterType.All) select dateFilterChoiceType)
            {
                choiceListDate.Items.Add(EnumHelper.GetDescription(dateFilterChoiceType));
            }

            ArrowKeyManager = new VerticalListArrowKeysManager(logger);
            SendKeyDownToCurrentSelectableControl = true;

            _all = Views.Properties.Resources.FilterAll;

            choiceListResultType.SelectionChanged += ChoiceListResultTypeOnSelectionChanged;
            // Both lists stay disabled until ApplicationNamesToDisplay and OperatorNamesToDisplay
            // fill and enable them.
            choiceListApplication.Enabled = false;
            choiceListOperator.Enabled = false;
        }

        public override void DefineControlNavigation()
        {
            DefineControlNavigation(0, 0, choiceListResultType);
            DefineControlNavigation(0, 1, choiceListApplication);
            DefineControlNavigation(0, 2, choiceListDate);
            DefineControlNavigation(0, 3, choiceListOperator);
        }

        void ChoiceListResultTypeOnSelectionChanged(object sender, EventArgs eventArgs)
        {
            var selectedIndex = choiceListResultType.SelectedIndex;
            // Works from the displayed text: the description is parsed back to a ResultType, and
            // text that cannot be parsed falls back to SampleAnalysis, which leaves the other
            // lists enabled.
            var resultTypeString = choiceListResultType.Items[selectedIndex];
            var resultType = (EnumHelper.ParseDescription(ResultType.SampleAnalysis, resultTypeString) ?? ResultType.SampleAnalysis);

            // The name setters enable their lists unconditionally, so whichever of this handler
            // and those setters runs last decides the enabled state.
            if ((ResultType)resultType == ResultType.ElectrodeCalibration || (ResultType)resultType == ResultType.SyringeVerification)
            {
                choiceListApplication.Enabled = false;
                choiceListOperator.Enabled = false;
            }
            else
            {
                choiceListApplication.Enabled = true;
                choiceListOperator.Enabled = true;
            }
        }

        #region IDataLogFilterView Members

        public IEnumerable<string> ApplicationNamesToDisplay
        {
            set
            {
                // Each call appends after existing items rather than replacing them. The "all"
                // entry comes first and the names follow in sorted order, e.g. {"pH", "Cond"}
                // gives all, Cond, pH, with the selection on all.
                choiceListApplication.Items.Add(_all);
                var applicationNames = value.ToList();
                applicationNames.Sort();

                foreach (string application in applicationNames)
                {
                    choiceListApplication.Items.Add(application);
                }

                choiceListApplication.SelectedIndex = 0;
                choiceListApplication.Enabled = true;
            }
        }

        public IEnumerable<string> OperatorNamesToDisplay
        {
            set
            {
                // Same construction as the application list: "all" first, sorted names after,
                // "all" selected, list enabled.
                choiceListOperator.Items.Add(_all);
                var operatorNames = value.ToList();
                operatorNames.Sort();

                foreach (string @operator in operatorNames)
                {
                    choiceListOperator.Items.Add(@operator);
                }

                choiceListOperator.SelectedIndex = 0;
                choiceListOperator.Enabled = true;
            }
        }

        public ResultType ResultType
        {
            get
            {
                // Reads the visible text; text that is not a known description yields
                // SampleAnalysis.
                var resultType = EnumHelper.ParseDescription(ResultType.SampleAnalysis, choiceListResultType.Value) ??
                       ResultType.SampleAnalysis;

                return (ResultType)resultType;
            }
            set
            {
                // ElectrodeCalibration has a matching item only once AddElectrodeCalibration has
                // been set to true.
                choiceListResultType.Value = EnumHelper.GetDescription(value);
            }
        }

        public string ApplicationSelected
        {
            get
            {
                // The "all" entry comes back as an empty string, so an empty result means every
                // application.
                return choiceListApplication.Value == _all ? string.Empty : choiceListApplication.Value;
            }
            set
            {
                int index = 0;

                // An empty string selects the "all" entry, the first matching item wins, and a
                // value not in the list leaves the selection where it was.
                if (value == string.Empty)
                    value = _all;

                foreach (var item in choiceListApplication.Items)
                {
                    if (item == value)
                    {
                        choiceListApplication.SelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }
        }

        public DateFilterType DateFilterType
        {
            set
            {
                choiceListDate.Value = EnumHelper.GetDescription(value);
            }
            get
            {
                // Text that cannot be parsed falls back to DateFilterType.All.
                return (DateFilterType)(EnumHelper.ParseDescription(DateFilterType.All, choiceListDate.Value) ?? DateFilterType.All);
            }
        }

        public string OperatorSelected
        {
            get
            {
                return choiceListOperator.Value == _all ? string.Empty : choiceListOperator.Value;
            }
            set
            {
                int index = 0;

                // Mirrors ApplicationSelected: an empty string selects "all", the first matching
                // item wins, and no match changes nothing.
                if (value == string.Empty)
                    value = _all;

                foreach (var item in choiceListOperator.Items)
                {
                    if (item == value)
                    {
                        choiceListOperator.SelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }
        }

        public bool AddElectrodeCalibration
        {
            set
            {
                // Only true acts: each true appends another item at the end of the list, and false
                // never removes one.
                if (value)
                {
                    choiceListResultType.Items.Add(EnumHelper.GetDescription(ResultType.ElectrodeCalibration));
                }
            }
        }
        #endregion
    }
}
