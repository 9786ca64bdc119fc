/*
 * Maps the configuration enums to display text and back using static two-column tables, where each
 * row pairs an enum value with its label. Every ToString, Parse and List overload picks the table
 * for its enum type and hands the work to AdministratorEnum. ToString passes the enum's integer
 * value along with the table, Parse passes the text and casts what comes back to the enum, and
 * List passes only the table. The tables are public static fields that are not readonly, and they
 * are read on every call, so changing a row changes every later lookup. Overloads exist only for
 * some enum types, so not every table has its own ToString, Parse or List here.
 */
using Welnetix.Administrator.Utilities;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// Special versions of the WelnetixEnum class
    /// </summary>
    public class OmniSearchEnum
    {
        #region Enumeration Methods

        /// <summary>
        /// Return the display value for the configuration type
        /// </summary>
        /// <param name="type">The enum to lookup</param>
        /// <returns>The display value</returns>
        public static System.String ToString(OmniSearchConfigType type)
        {
            // Casts the OmniSearchConfigType to int and passes ConfigList, whose rows pair Blank,
            // Column and Tree with "No Display", "Column Search" and "Criteria Tree Search".
            return AdministratorEnum.ToString((int)type, ConfigList);
        }

        //--------------------------------------------------
        /// <summary>
        /// Return the display value for the default Connection Type Type
        /// </summary>
        /// <param name="type">The enum to lookup</param>
        /// <returns>The display value</returns>
        public static System.String ToString(defaultConnectionTypeType type)
        {
            // Performs the same kind of lookup over DefaultConnectionList, where CONNECTONDEMAND
            // is paired with "Connect On Demand" and CONNECTONLOAD with "Connect On Load".
            return AdministratorEnum.ToString((int)type, DefaultConnectionList);
        }

        /// <summary>
        /// Returns the enum for the passed in value
        /// </summary>
        /// <param name="value">The value to lookup</param>
        /// <param name="type">The enum to default to</param>
        /// <returns>The found enum or the default</returns>
        public static defaultConnectionTypeType Parse(System.String value, defaultConnectionTypeType type)
        {
            // The result of AdministratorEnum.Parse over DefaultConnectionList is cast straight to
            // defaultConnectionTypeType, so it must be a value that enum can hold.
            return (defaultConnectionTypeType)AdministratorEnum.Parse(value, DefaultConnectionList);
        }

        /// <summary>
        /// Returns the display for the list of configuration types
        /// </summary>
        /// <param name="type">The enum to lookup</param>
        /// <returns>The List of display name</returns>
        public static System.String[] List(defaultConnectionTypeType type)
        {
            // The argument's value is never read and only selects this overload, so
            // List(CONNECTONLOAD) and List(CONNECTONDEMAND) give the same result built from
            // DefaultConnectionList.
            return AdministratorEnum.List(DefaultConnectionList);
        }

        //--------------------------------------------------
        /// <summary>
        /// Return the display value for the datasource type
        /// </summary>
        /// <param name="type">The enum to lookup</param>
        /// <returns>The display value</returns>
        public static System.String ToString(datasourceTypeType type)
        {
            // Looks up DatasourceList, which labels DIRECT, FILE and MACHINE as "No ODBC
            // Datasource", "ODBC File Datasource" and "ODBC Machine Datasource".
            return AdministratorEnum.ToString((int)type, DatasourceList);
        }

        //--------------------------------------------------
        /// <summary>
        /// Return the display value for the panel type
        /// </summary>
        /// <param name="type">The enum to lookup</param>
        /// <returns>The display value</returns>
        public static System.String ToString(ItemChoiceType2 type)
        {
            // ItemChoiceType2List holds one row for each of the twenty-three control kinds, from
            // checkboxList to progress, each labelled with its type name, such as "RangeSlider"
            // for rangeSlider. ItemChoiceType2ShortList is a separate plain string array and is
            // not used here.
            return AdministratorEnum.ToString((int)type, ItemChoiceType2List);
        }

        //--------------------------------------------------
        /// <summary>
        /// Returns the enum for the passed in value
        /// </summary>
        /// <param name="value">The value to lookup</param>
        /// <param name="type">The enum to default to</param>
        /// <returns>The found enum or the default</returns>
        public static ItemChoiceType2 Parse(System.String value, ItemChoiceType2 type)
        {
            // Passes the full ItemChoiceType2List rather than ItemChoiceType2ShortList and casts
            // the returned value to ItemChoiceType2.
            return (ItemChoiceType2)AdministratorEnum.Parse(value, ItemChoiceType2List);
        }

        //--------------------------------------------------
        /// <summary>
        /// Return the display value for the panel type
        /// </summary>
        /// <param name="type">The enum to lookup</param>
        /// <returns>The display value</returns>
        public static System.String ToString(panelTypeType type)
        {
            // PanelList pairs ten panelTypeType values with labels; most labels spell out the
            // value's name, but STATS is labelled "Status".
            return AdministratorEnum.ToString((int)type, PanelList);
        }

        //--------------------------------------------------
        /// <summary>
        /// Return the display value for the alignment
        /// </summary>
        /// <param name="alignment">The enum to lookup</param>
        /// <returns>The display value</returns>
        public static System.String ToString(alignmentType alignment)
        {
            // For example, ToString(alignmentType.CENTER) passes (int)CENTER with AlignmentList,
            // whose CENTER row carries "Center"; RIGHT is paired with "Right" the same way.
            return AdministratorEnum.ToString((int)alignment, AlignmentList);
        }

        /// <summary>
        /// Returns the enum for the passed in value
        /// </summary>
        /// <param name="value">The value to lookup</param>
        /// <param name="alignment">The enum to default to</param>
        /// <returns>The found enum or the default</returns>
        public static alignmentType Parse(System.String value, alignmentType alignment)
        {
            // Reads AlignmentList, the same three LEFT, RIGHT and CENTER rows that ToString and
            // List use, so the display text and the parsed values come from one table.
            return (alignmentType)AdministratorEnum.Parse(value, AlignmentList);
        }

        /// <summary>
        /// Returns the display for the list of alignments
        /// </summary>
        /// <param name="alignment">The enum to lookup</param>
        /// <returns>The List of display name</returns>
        public static System.String[] List(alignmentType alignment)
        {
            // The alignment argument is not read and only selects this overload; the result is
            // built from AlignmentList's three rows whatever value is passed.
            return AdministratorEnum.List(AlignmentList);
        }

        //--------------------------------------------------
        /// <summary>
        /// Return the display value for the location type
        /// </summary>
        /// <param name="location">The enum to lookup</param>
        /// <returns>The display value</returns>
        public static System.String ToString(locationType location)
        {
            // LocationList has TOP, BOTTOM, LEFT and RIGHT with the same labels as
            // DisplayOrderList, but it is keyed by locationType instead of displayOrderType, so
            // each enum type needs its own table.
            return AdministratorEnum.ToString((int)location, LocationList);
        }

        /// <summary>
        /// Returns the enum for the passed in value
        /// </summary>
        /// <param name="value">The value to lookup</param>
        /// <param name="location">The enum to default to</param>
        /// <returns>The found enum or the default</returns>
        public static locationType Parse(System.String value, locationType location)
        {
            // The value AdministratorEnum.Parse returns for LocationList is cast back to
            // locationType, matching the table that ToString and List use for this type.
            return (locationType)AdministratorEnum.Parse(value, LocationList);
        }

        /// <summary>
        /// Returns the display for the list of locations
        /// </summary>
        /// <param name="location">The enum to lookup</param>
        /// <returns>The List of display name</returns>
        public static System.String[] List(locationType location)
        {
            // Like the other List overloads, this passes only LocationList to
            // AdministratorEnum.List, so the argument's value has no effect on the result.
            return AdministratorEnum.List(LocationList);
        }

        #endregion

        #region Enumeration Lists

        /// <summary>
        /// Configuration List
        /// </summary>
        public static System.Object[,] ConfigList = new System.Object[,]
        {
            { OmniSearchConfigType.Blank, "No Display" },
            { OmniSearchConfigType.Column, "Column Search" },
            { OmniSearchConfigType.Tree, "Criteria Tree Search" }
        };

        //--------------------------------------------------
        /// <summary>
        /// Default Connecttion Type List
        /// </summary>
        public static System.Object[,] DefaultConnectionList = new System.Object[,]
        {
            { defaultConnectionTypeType.CONNECTONDEMAND, "Connect On Demand" },
            { defaultConnectionTypeType.CONNECTONLOAD, "Connect On Load" }
        };

        /// <summary>
        /// Datasource List
        /// </summary>
        public static System.Object[,] DatasourceList = new System.Object[,]
        {
            { datasourceTypeType.DIRECT, "No ODBC Datasource"       },
            { datasourceTypeType.FILE,   "ODBC File Datasource"     },
            { datasourceTypeType.MACHINE,"ODBC Machine Datasource"  }
        };

        /// <summary>
        /// Control List
        /// </summary>
        public static System.Object[,] ItemChoiceType2List = new System.Object[,]
        {
            { ItemChoiceType2.checkboxList,     "CheckBoxList" },
            { ItemChoiceType2.geoCheckboxList,  "GeoCheckBoxList" },
            { ItemChoiceType2.dropdownList,     "DropDownList" },
            { ItemChoiceType2.checkboxGroup,    "CheckBoxGroup" },
            { ItemChoiceType2.dropCheckboxList, "DropCheckBoxList" },
            { ItemChoiceType2.radiusSearch,     "RadiusSearch" },
            { ItemChoiceType2.slider,           "Slider" },
            { ItemChoiceType2.rangeSlider,      "RangeSlider" },
            { ItemChoiceType2.calendar,         "Calendar" },
            { ItemChoiceType2.rangeCalendar,    "RangeCalendar" },
            { ItemChoiceType2.textbox,          "TextBox" },
            { ItemChoiceType2.criteriaTree,     "CriteriaTree" },
            { ItemChoiceType2.search,           "Search" },
            { ItemChoiceType2.sampling,         "Sampling" },
            { ItemChoiceType2.dataResultSet,    "DataResultSet" },
            { ItemChoiceType2.gridResultSet,    "GridResultSet" },
            { ItemChoiceType2.formResultSet,    "FormResultSet" },
            { ItemChoiceType2.labelsResultSet,  "LabelsResultSet" },
            { ItemChoiceType2.exportResultSet,  "ExportResultSet" },
            { ItemChoiceType2.countResultSet,   "CountResultSet" },
            { ItemChoiceType2.sqlResultSet,     "SqlResultSet" },
            { ItemChoiceType2.trace,            "Trace" },
            { ItemChoiceType2.progress,         "Progress" }
        };

        /// <summary>
        /// Control List
        /// </summary>
        public static System.String[] ItemChoiceType2ShortList = new System.String[]
        {
            "TextBox",
            "CheckBoxList",
            "DropDownList",
            "RangeSlider",
            "Slider"
        };

        /// <summary>
        /// Panel List
        /// </summary>
        public static System.Object[,] PanelList = new System.Object[,]
        {
            { panelTypeType.CRITERIATREE, "Criteria Tree" },
            { panelTypeType.DYNAMIC, "Dynamic" },
            { panelTypeType.GENERIC, "Generic" },
            { panelTypeType.DATARESULT, "Data Result" },
            { panelTypeType.HELP, "Help" },
            { panelTypeType.INFO, "Info" },
            { panelTypeType.QUICKSEARCH, "Quick Search" },
            { panelTypeType.STATS, "Status" },
            { panelTypeType.TARGET, "Target" },
            { panelTypeType.TRACE, "Trace" }
        };

        //--------------------------------------------------
        /// <summary>
        /// Initial View List
        /// </summary>
        public static System.Object[,] InitialViewList = new System.Object[,]
        {
            { initialViewType.NONE,         "None"        },
            { initialViewType.COLLAPSEALL,  "Collapse All"},
            { initialViewType.EXPANDALL,    "Expand All"  },
            { initialViewType.EXPANDFIRST,  "Expand First"}
        };

        /// <summary>
        /// Collapse List
        /// </summary>
        public static System.Object[,] CollapseList = new System.Object[,]
        {
            { collapseType.AUTO,    "Auto"      },
            { collapseType.MANUAL,  "Manual"    }
        };

        /// <summary>
        /// Display Order List
        /// </summary>
        public static System.Object[,] DisplayOrderList = new System.Object[,]
        {
            { displayOrderType.TOP,     "Top"       },
            { displayOrderType.BOTTOM,  "Bottom"    },
            { displayOrderType.LEFT,    "Left"      },
            { displayOrderType.RIGHT,   "Right"     }
        };

        /// <summary>
        /// Alignment List
        /// </summary>
        public static System.Object[,] AlignmentList = new System.Object[,]
        {
            { alignmentType.LEFT,   "Left"      },
            { alignmentType.RIGHT,  "Right"     },
            { alignmentType.CENTER, "Center"    }
        };

        //--------------------------------------------------
        /// <summary>
        /// Display State List
        /// </summary>
        public static System.Object[,] DisplayStateList = new System.Object[,]
        {
            { displayStateType.ALWAYS,          "Always"         },
            { displayStateType.WITHCONTROLS,     "With Controls"    },
            { displayStateType.BEFORECONTROLS,       "Before Controls"  },
            { displayStateType.AUTO,        "Auto"          }
        };

        //--------------------------------------------------
        /// <summary>
        /// Location List
        /// </summary>
        public static System.Object[,] LocationList = new System.Object[,]
        {
            { locationType.TOP,     "Top"       },
            { locationType.BOTTOM,  "Bottom"    },
            { locationType.LEFT,    "Left"      },
            { locationType.RIGHT,   "Right"     }
        };

        /// <summary>
        /// Trace Lit
        /// </summary>
        public static System.Object[,] TraceList = new System.Object[,]
        {
            { traceTypeType.ALL,   "All"   },
            { traceTypeType.CLOCK, "Clock" },
            { traceTypeType.SQL,   "SQL"   }
        };

        /// <summary>
        /// ValueDisplay List
        /// </summary>
        public static System.Object[,] ValueDisplayList = new System.Object[,]
        {
            { valueDisplayType.BOX,  "TextBox" },
            { valueDisplayType.TEXT, "Label"    }
        };

        //--------------------------------------------------
        /// <summary>
        /// SqlFormat List
        /// </summary>
        public static System.Object[,] SqlFormatList = new System.Object[,]
        {
            { sqlFormatType.NONE,   "None"      },
            { sqlFormatType.INDENT, "Indent"    }
        };

        //--------------------------------------------------
        /// <summary>
        /// CountDisplay List
        /// </summary>
        public static System.Object[,] CountDisplayList = new System.Object[,]
        {
            { countDisplayType.BOX,  "TextBox" },
            { countDisplayType.TEXT, "Label"   }
        };

        //--------------------------------------------------
        /// <summary>
        /// CountFormat List
        /// </summary>
        public static System.Object[,] CountFormatList = new System.Object[,]
        {
            { countFormatType.NONE,  "None"      },
            { countFormatType.COMMA, "Use Comma" }
        };

        //--------------------------------------------------
        /// <summary>
        /// ExportIfExists List
        /// </summary>
        public static System.Object[,] ExportIfExistsList = new System.Object[,]
        {
            { exportIfExistsType.ERROR,     "Error Out"     },
            { exportIfExistsType.OVERWRITE, "Overwrite File"},
            { exportIfExistsType.PROMPT,    "Prompt"        }
        };

        //--------------------------------------------------
        /// <summary>
        /// InitialValues List
        /// </summary>
        public static System.Object[,] InitialValuesList = new System.Object[,]
        {
            { initialValuesType.CHECKALL,   "Check All"     },
            { initialValuesType.CHECKNONE,  "Check None"    }
        };

        #endregion
    }
}
