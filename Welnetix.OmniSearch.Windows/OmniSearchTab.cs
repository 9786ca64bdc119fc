/*
 * Builds the Windows Forms content for one configured tab. The tab's control set is set up and
 * asked for a single control. If it returns none, each listed control is created. One child is
 * returned as is, and several are stacked in a one-column table.
 */
using System.Collections.Generic;

using Welnetix.OmniSearch.Configuration;
using System.Xml.Serialization;

namespace Welnetix.OmniSearch.Windows
{
	class OmniSearchTab : IOmniSearchTab
	{	
		tabsTypeTab _data;
		public tabsTypeTab Data
		{
			get
			{
				return _data;
			}
		}
		
		public OmniSearchTab(tabsTypeTab tab)
		{
			_data = tab;
		}

		public object CreateContent(OmniSearchData compositeData, panelsTypePanel parent)
		{
			System.Windows.Forms.Control control = null;

			if (_data.controls != null)
			{
				_data.controls.Initialize(compositeData.Configuration, false);
				control = (System.Windows.Forms.Control)_data.controls.CreateRuntimeControl(compositeData, parent);
				if(control == null)
				{
					System.Windows.Forms.TableLayoutPanel multiControl = null;

					foreach (controlsTypeControl c in _data.controls.List)
					{
						System.Windows.Forms.Control next = (System.Windows.Forms.Control)c.CreateRuntimeControl(compositeData, parent);

						if (control == null)
						{
							control = next;
						}
						else
						{
							// The table is made only when the second child arrives. The first
							// child then moves into row 0, and each later child gets a new row, so
							// three children fill rows 0, 1 and 2.
							if (multiControl == null)
							{
								multiControl = new System.Windows.Forms.TableLayoutPanel();
								multiControl.Dock = System.Windows.Forms.DockStyle.Fill;
								multiControl.AutoSize = true;
								multiControl.ColumnCount = 1;
								multiControl.RowCount = 1;
								multiControl.Controls.Add(control, 0, 0);
								control = multiControl;
							}
							multiControl.RowCount++;
							multiControl.Controls.Add(next, 0, multiControl.RowCount - 1);
						}
					}
				}
			}
			else
			{
				control = new System.Windows.Forms.Control();
			}



			return control;
		}
		
		
	}
}
