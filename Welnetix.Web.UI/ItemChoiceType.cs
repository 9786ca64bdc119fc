namespace Welnetix.Web.UI {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch", IncludeInSchema=false)]
    public enum ItemChoiceType1 {
        
        /// <remarks/>
        maxCol,
        
        /// <remarks/>
        minCol,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        /// <remarks/>
        maxCol,
        
        /// <remarks/>
        minCol,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch", IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        
        /// <remarks/>
        calendar,
        
        /// <remarks/>
        checkboxGroup,
        
        /// <remarks/>
        checkboxList,
        
        /// <remarks/>
        clock,
        
        /// <remarks/>
        countResultSet,
        
        /// <remarks/>
        criteriaTree,
        
        /// <remarks/>
        dropCheckboxList,
        
        /// <remarks/>
        dropdownList,
        
        /// <remarks/>
        exportResultSet,
        
        /// <remarks/>
        formResultSet,
        
        /// <remarks/>
        geoCheckboxList,
        
        /// <remarks/>
        gridResultSet,
        
        /// <remarks/>
        labelsResultSet,
        
        /// <remarks/>
        powerSearch,
        
        /// <remarks/>
        progress,
        
        /// <remarks/>
        radiusSearch,
        
        /// <remarks/>
        rangeCalendar,
        
        /// <remarks/>
        rangeSlider,
        
        /// <remarks/>
        sampling,
        
        /// <remarks/>
        search,
        
        /// <remarks/>
        slider,
        
        /// <remarks/>
        sqlResultSet,
        
        /// <remarks/>
        textbox,
        
        /// <remarks/>
        trace,
    }
}
