namespace Welnetix.OmniAccess.EA {
    // Enumerations of the Welnetix environment schema, in the form xsd.exe gives them.

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum datatypeType {
        UNKNOWN,
        CHARACTER,
        [System.Xml.Serialization.XmlEnumAttribute("NATIONAL CHARACTER")]
        NATIONALCHARACTER,
        [System.Xml.Serialization.XmlEnumAttribute("C STRING")]
        CSTRING,
        [System.Xml.Serialization.XmlEnumAttribute("NATIONAL C STRING")]
        NATIONALCSTRING,
        INTEGER,
        TINYINT,
        SMALLINT,
        BIGINT,
        [System.Xml.Serialization.XmlEnumAttribute("UNSIGNED INTEGER")]
        UNSIGNEDINTEGER,
        [System.Xml.Serialization.XmlEnumAttribute("UNSIGNED TINYINT")]
        UNSIGNEDTINYINT,
        [System.Xml.Serialization.XmlEnumAttribute("UNSIGNED SMALLINT")]
        UNSIGNEDSMALLINT,
        [System.Xml.Serialization.XmlEnumAttribute("UNSIGNED BIGINT")]
        UNSIGNEDBIGINT,
        FLOAT,
        DOUBLE,
        [System.Xml.Serialization.XmlEnumAttribute("ANSI DATE")]
        ANSIDATE,
        [System.Xml.Serialization.XmlEnumAttribute("ODBC DATE")]
        ODBCDATE,
        [System.Xml.Serialization.XmlEnumAttribute("ASCII DATE")]
        ASCIIDATE,
        [System.Xml.Serialization.XmlEnumAttribute("WELNETIX DATE")]
        WELNETIXDATE,
        [System.Xml.Serialization.XmlEnumAttribute("ANSI TIME")]
        ANSITIME,
        [System.Xml.Serialization.XmlEnumAttribute("ODBC TIME")]
        ODBCTIME,
        [System.Xml.Serialization.XmlEnumAttribute("WELNETIX TIME")]
        WELNETIXTIME,
        [System.Xml.Serialization.XmlEnumAttribute("ANSI DATETIME")]
        ANSIDATETIME,
        [System.Xml.Serialization.XmlEnumAttribute("ORACLE DATETIME")]
        ORACLEDATETIME,
        [System.Xml.Serialization.XmlEnumAttribute("C DATETIME")]
        CDATETIME,
        [System.Xml.Serialization.XmlEnumAttribute("ODBC DATETIME")]
        ODBCDATETIME,
        [System.Xml.Serialization.XmlEnumAttribute("WELNETIX DATETIME")]
        WELNETIXDATETIME,
        VARCHAR,
        [System.Xml.Serialization.XmlEnumAttribute("NATIONAL VARCHAR")]
        NATIONALVARCHAR,
        [System.Xml.Serialization.XmlEnumAttribute("WELNETIX VARCHAR")]
        WELNETIXVARCHAR,
        CLOB,
        [System.Xml.Serialization.XmlEnumAttribute("NATIONAL CLOB")]
        NATIONALCLOB,
        [System.Xml.Serialization.XmlEnumAttribute("WELNETIX CLOB")]
        WELNETIXCLOB,
        BLOB,
        [System.Xml.Serialization.XmlEnumAttribute("WELNETIX BLOB")]
        WELNETIXBLOB,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum columnUsageType {
        ADDRESS,
        CITY,
        STATE,
        COUNTY,
        COUNTRY,
        ZIPCODE,
        LATITUDE,
        LONGITUDE,
        AUTOID,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum columnTypeType {
        NATIVE,
        PSEUDOCOLUMN,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum columnFormatType {
        CC,
        YYYY,
        YYYYMM,
        YYYYMMDD,
        YYYYMMDDHH,
        YYYYMMDDHHNN,
        YYYYMMDDHHNNSS,
        YYYYMMDDHHNNSSFF,
        YY,
        YYMM,
        YYMMDD,
        YYMMDDHH,
        YYMMDDHHNN,
        YYMMDDHHNNSS,
        YYMMDDHHNNSSFF,
        MM,
        MMDD,
        MMDDHH,
        MMDDHHNN,
        MMDDHHNNSS,
        MMDDHHNNSSFF,
        DD,
        DDHH,
        DDHHNN,
        DDHHNNSS,
        DDHHNNSSFF,
        HH,
        HHNN,
        HHNNSS,
        HHNNSSFF,
        NN,
        NNSS,
        NNSSFF,
        SS,
        SSFF,
        FF,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum tableConstraintType {
        PRIMARY,
        FOREIGN,
        UNIQUE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum tableTypeType {
        TABLE,
        PARTITIONED,
        ROLLUP,
        Enterprise,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum welnetixDomainType {
        NONE,
        IDSI,
        TR,
        TRR,
        DR,
        [System.Xml.Serialization.XmlEnumAttribute("LINKED CHILD")]
        LINKEDCHILD,
        [System.Xml.Serialization.XmlEnumAttribute("HYBRID IDSI")]
        HYBRIDIDSI,
        [System.Xml.Serialization.XmlEnumAttribute("HYBRID TR")]
        HYBRIDTR,
        [System.Xml.Serialization.XmlEnumAttribute("HYBRID TRR")]
        HYBRIDTRR,
        [System.Xml.Serialization.XmlEnumAttribute("HYBRID DR")]
        HYBRIDDR,
        ASK,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum databaseTypeType {
        FLATFILE,
        ODBC,
        NONE,
        ORACLE,
        SQLSERVER,
        TERADATA,
        MYSQL,
        Heap,
        Sequential,
        Partition,
        CustomFile,
        LargeMemory,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum databaseSubtypeType {
        ACCESS,
        MYSQL,
        ORACLE,
        SQLSERVER,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum indexMaintenanceType {
        WELNETIX,
        DBMS,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum indexTypeType {
        NORMAL,
        UNIQUE,
        regular,
        NATIVE,
        QUICKTEXT,
        FULLTEXT,
        CUSTOM,
        Table,
        Word,
        Name,
        File,
        Key,
        Column,
        Index,
        Inverted,
        Subindex,
        INDICATOR,
        RANGE,
        SEGMENTED,
        FULLTEXTSEARCH,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum indexCaseType {
        Sensitive,
        Insensitive,
        Both,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum indexOptionsEnum {
        Keywording,
        Proximity,
        Bitmap,
        Standalone,
        [System.Xml.Serialization.XmlEnumAttribute("RECORD SPECIFIC")]
        RECORDSPECIFIC,
        RecordComplex,
        Excluded,
        Phonetic,
        AGGREGATIONS,
        PrejoinedTable,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum environmentNodeTypeType {
        PARTITIONED,
        UNPARTITIONED,
        ROLLUP,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum tableCachingTypeType {
        DYNAMIC,
        NONE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum indexStateType {
        UNKNOWN,
        [System.Xml.Serialization.XmlEnumAttribute("AWAITING BUILD")]
        AWAITINGBUILD,
        BUILT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum dataclassType {
        BINARY,
        CHARACTER,
        INTEGER,
        FLOAT,
        DATE,
        ROWID,
        subtable,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public enum sqlSyntaxType {
        ANSI,
        ORACLE,
        SQLSERVER,
    }

    /// <summary>Outcome of a conversion check on a column, constraint or table.</summary>
    public enum ConversionFlag {
        OK,
        Warning,
        Error,
    }
}
