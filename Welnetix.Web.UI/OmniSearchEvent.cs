/*
 * Adapts ASP.NET control events to search routines. An OmniSearchEvent binds an OmniSearchDelegate
 * to the shared OmniSearchData and an EventType, and its DoEvent method is attached as the
 * control's handler. When the control fires, the routine receives an OmniSearchEventArgs wrapping
 * the data, the type and the original event arguments. The routine runs between begin and end
 * trace entries, timed on the data's clock, and is followed by a pre-render pass over the
 * composite controls.
 */
using System;
using System.Web.UI.WebControls;

namespace Welnetix.Web.UI
{
    public class OmniSearchEvent
	{
        private OmniSearchDelegate _routine;
        private OmniSearchData _data;
        private EventType _type;
        
        public OmniSearchEvent(OmniSearchDelegate routine, OmniSearchData data, EventType type)
        {
            this._routine = routine;
            this._data = data;
            this._type = type;
        }

        /// <summary>
        /// Matches the EventHandler signature; the overload below matches BulletedListEventHandler,
        /// so one instance can serve either kind of control.
        /// </summary>
        public void DoEvent(Object sender, EventArgs e)
        {
            PerformEvent(sender, e);
        }

        public void DoEvent(object sender, BulletedListEventArgs e)
        {
            PerformEvent(sender, e);
        }

        private void PerformEvent(object sender, EventArgs e)
        {
            // The clock is started here and stopped only after the routine and the pre-render
            // pass, so the timing covers the whole event.
            _data.Clock.Start();

            _data.WritePageTrace("OmniSearch", "Begin " + EventName);

            OmniSearchEventArgs args = new OmniSearchEventArgs(_data, _type, e);

            _routine(sender, args);

            // Runs after the routine so that controls render with whatever state the routine
            // changed.
            _data.PreRenderCompositeControls();

            _data.WritePageTrace("OmniSearch", "End " + EventName);

            _data.Clock.Stop();
        }       
 
        /// <summary>
        /// Label used in the trace entries. Types without a case fall back to the enum name, so a
        /// value Foo appears as "Foo event".
        /// </summary>
        private String EventName
        {
            get
            {
                switch (this._type)
                {
                    case EventType.SelectedNodeChanged:
                        return "Select Tree Node event";
                    case EventType.PanelTitleClicked:
                        return "Panel Title Clicked event";
                    case EventType.CheckBoxListClicked:
                        return "CheckBox Clicked event";
                    case EventType.ExportSearchCalled:
                        return "Export event";
                    case EventType.SliderChanged:
                        return "Slider Changed event";
                    case EventType.RadiusSearchChanged:
                        return "Radius Search Changed event";
                    case EventType.TextChanged:
                        return "Text Changed event";
                    case EventType.LinkClicked:
                        return "Link Clicked event";
                    case EventType.ButtonClicked:
                        return "Button Clicked event";
                    case EventType.SelectionChanged:
                        return "Selection Changed event";
                    default:
                        return this._type.ToString() + " event";
                }
            }
        }
    }

    public class OmniSearchEventArgs : EventArgs
	{        
        private OmniSearchData _compositeData;
        private EventArgs _args;
        private EventType _type;
		private Boolean _countChanged;

        public OmniSearchData CompositeData
        {
            get { return _compositeData; }
        }

        public EventArgs Args
        {
            get { return _args; }
        }

        public EventType EventType
        {
            get { return _type; }
        }

        /// <summary>
        /// Writable by routines; the slider handler sets it when it has no parent routine to call.
        /// </summary>
        public bool CountChanged
        {
            get { return _countChanged; }
            set { _countChanged = value; }
        }
        
        public OmniSearchEventArgs(OmniSearchData compositeData, EventType type, EventArgs e)
		{
            this._compositeData = compositeData;
            this._type = type;
            this._args = e;
		}

        public OmniSearchEventArgs(OmniSearchData compositeData, EventType type)
        {
            this._compositeData = compositeData;
            this._type = type;
            this._args = null;
        }

		/// <summary>
		/// Leaves the original event arguments null and records whether the count changed.
		/// </summary>
		public OmniSearchEventArgs(OmniSearchData compositeData, EventType type, Boolean countChanged)
		{
            this._compositeData = compositeData;
            this._type = type;
			this._countChanged = countChanged;
		}
	}
}
