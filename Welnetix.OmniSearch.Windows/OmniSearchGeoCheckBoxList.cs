/*
 * Returns a literal text control carrying a fixed message as the runtime control for a geo
 * checkbox list; unloading has nothing to release.
 */
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    internal class OmniSearchGeoCheckBoxList : IOmniSearchGeoCheckBoxList
    {
        private geoCheckboxListType _data;

        public OmniSearchGeoCheckBoxList(geoCheckboxListType geoCheckboxList)
        {
            _data = geoCheckboxList;
        }

        public object CreateRuntimeControl(OmniSearchData compositeData)
        {
            return new OmniSearchLiteral("GeoCheckBoxList is not yet implemented");
        }

        public void UnloadControl()
        {
        }
    }
}
