using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace InsightDiagsTofGenerator.TOFEngine
{
    /// <summary>
    /// Class for parameter nodes
    /// </summary>
    [XmlRoot("Parameter")]
    public class Parameter
    {
        private string name;
        /// <summary>
        /// Name of the parameter
        /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string value;
        /// <summary>
        /// Value of the parameter
        /// </summary>
        [XmlText]
        public string Value
        {
            get { return this.value; }
            // The this. prefix is required because the field has the same name as the setter's
            // implicit value parameter.
            set { this.value = value; }
        }
    }

    /// <summary>
    /// Class for raw data.
    /// </summary>
    [Serializable()]
    public class RawData : IDisposable
    {
        /// <summary>
        /// List of <see cref="Parameter"/>
        /// </summary>
        [XmlElement("DataItem")]
        public List<Parameter> RawDataParameters { get; set; }

        /// <summary>
        /// List of <see cref="TableData"/>
        /// </summary>
        [XmlElement("TableRawData")]
        public List<TableData> TableInfo { get; set; }

        /// <summary>
        /// This is protected so that derived classes overriding Dispose(bool) can check it.
        /// </summary>
        protected bool disposed = false;
        private Object synchronize = new Object();

        /// <summary>
        /// Creates a new instance of <see cref = "RawData" />
        /// </summary>
        public RawData()
        {
            // Lists start empty so callers can add items at once. With XmlElement on a list, each
            // item is written as a repeated sibling element, such as DataItem or TableRawData,
            // with no wrapping element.
            RawDataParameters = new List<Parameter>();
            TableInfo = new List<TableData>();
        }

        /// <summary>
        /// Releases unmanaged resources before an instance of this class is reclaimed by garbage collection.
        /// </summary>
        ~RawData()
        {
            // This runs with disposing false, so it only sets the disposed flag and leaves the
            // lists to the garbage collector.
            Dispose(false);
        }

        /// <summary>
        /// Overloaded constructor to create a new instances of <see cref= "RawData"/>.
        /// </summary>
        /// <param name="rawData"><see cref= "RawData"/> object to create the same object.</param>
        public RawData(RawData rawData)
        {
            // The new instance shares both lists with rawData rather than copying them, so
            // disposing either instance clears the lists for both.
            RawDataParameters = rawData.RawDataParameters;
            TableInfo = rawData.TableInfo;
        }

        /// <summary>
        /// Releases all resources used by this <see cref = "RawData" />.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all the resources used by this <see cref = "RawData" />.
        /// </summary>
        /// <param name = "disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The per-instance lock and the disposed flag make every call after the first a no-op,
            // even when calls run concurrently.
            lock (synchronize)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (RawDataParameters != null)
                        {
                            RawDataParameters.Clear();
                            // After Dispose, the property reads null rather than an empty list.
                            RawDataParameters = null;
                        }
                        if (TableInfo != null)
                        {
                            TableInfo.Clear();
                            TableInfo = null;
                        }
                    }

                    this.disposed = true;
                }
            }
        }
    }

    /// <summary>
    /// Class for test results
    /// </summary>
    public class Results
    {
        /// <summary>
        /// Time for the test to finish (in seconds)
        /// </summary>
        [XmlAttribute(AttributeName = "TestTime")]
        public string TestTime { get; set; }

        /// <summary>
        /// Time when failure occurred
        /// </summary>
        [XmlAttribute(AttributeName = "TimeToFail")]
        public string TimeToFail { get; set; }

        /// <summary>
        /// Test error code
        /// </summary>
        [XmlAttribute(AttributeName = "ErrorCode")]
        public string ErrorCode { get; set; }

        /// <summary>
        /// Test error description
        /// </summary>
        [XmlAttribute(AttributeName = "ErrorDesc")]
        public string ErrorDesc { get; set; }

        /// <summary>
        /// List of <see cref="Parameter"/>
        /// </summary>
        [XmlElement("AdditionalResult")]
        public List<Parameter> AdditionalResultList { get; set; }

        /// <summary>
        /// List of <see cref="TableData"/>
        /// </summary>
        [XmlElement("TableResult")]
        public List<TableData> TableResultList { get; set; }

        /// <summary>
        /// Creates a new instance of <see cref= "Results" />.
        /// </summary>
        public Results()
        {
            // Empty strings rather than null make XmlSerializer write these attributes with empty
            // values instead of leaving them out.
            TestTime = string.Empty;
            TimeToFail = string.Empty;
            ErrorCode = string.Empty;
            ErrorDesc = string.Empty;
            AdditionalResultList = new List<Parameter>();
            TableResultList = new List<TableData>();
        }

        /// <summary>
        /// Overloaded constructor to create a new instances of <see cref= "Results"/>.
        /// </summary>
        /// <param name="result"><see cref= "Results"/> object to create the same object.</param>
        public Results(Results result)
        {
            TestTime = result.TestTime;
            TimeToFail = result.TimeToFail;                        
            ErrorCode = result.ErrorCode;
            ErrorDesc= result.ErrorDesc;
            // The two lists are shared with result rather than copied, so adding to either
            // instance's lists shows in both. The strings are immutable, so sharing them is
            // harmless.
            AdditionalResultList = result.AdditionalResultList;
            TableResultList = result.TableResultList;
        }
    }

    /// <summary>
    /// Class for table data.
    /// </summary>
    public class TableData
    {
        /// <summary>
        /// Name of the table
        /// </summary>
        [XmlAttribute("TableName")]
        public string TableName { get; set; }

        /// <summary>
        /// List of <see cref="RE"/>
        /// </summary>
        [XmlElement("RE")]
        public List<RE> REInfo { get; set; }

        /// <summary>
        /// Creates a new instance of <see cref = "TableData" />.
        /// </summary>
        public TableData()
        {
            TableName = string.Empty;
            REInfo = new List<RE>();
        }

        /// <summary>
        /// Overloaded constructor to create a new instances of <see cref= "TableData"/>.
        /// </summary>
        /// <param name="tableData"><see cref= "TableData"/> object to create the same object.</param>
        public TableData(TableData tableData)
        {
            TableName = tableData.TableName;
            // REInfo is shared with tableData, not copied.
            REInfo = tableData.REInfo;
        }
    }

    /// <summary>
    /// Class for test nodes
    /// </summary>
    [Serializable()]
    public class Test : IDisposable
    {
        /// <summary>
        /// <see cref="Information"/>
        /// </summary>
        [XmlElement("Information")]
        public Information Information { get; set; }

        /// <summary>
        /// <see cref="Parameters"/>
        /// </summary>
        [XmlElement("Parameters")]
        public Parameters Parameters { get; set; }

        /// <summary>
        /// <see cref="Results"/>
        /// </summary>
        [XmlElement("Results")]
        public Results Results { get; set; }

        /// <summary>
        /// <see cref="RawData"/>
        /// </summary>
        [XmlElement("RawData")]
        public RawData RawData { get; set; }

        protected bool disposed = false;
        private Object synchronize = new Object();

        /// <summary>
        /// Creates a new instance of <see cref="Test"/>
        /// </summary>
        public Test()
        {
            // Each part starts non-null, so a new Test serializes with all four child elements
            // present.
            this.Information = new Information();
            this.Parameters = new Parameters();
            this.Results = new Results();
            this.RawData = new RawData();
        }

        /// <summary>
        /// Releases unmanaged resources before an instance of this class is reclaimed by garbage collection.
        /// </summary>
        ~Test()
        {
            Dispose(false);
        }

        /// <summary>
        /// Overloaded constructor to create a new instances of <see cref= "Test"/>.
        /// </summary>
        /// <param name="information"><see cref= "Information"/></param>
        /// <param name="parameters"><see cref= "Parameters"/>Object</param>
        /// <param name="result"><see cref="Results"/> Object</param>
        /// <param name="rawData"><see cref="RawData"/> Collection </param>
        public Test(Information information, Parameters parameters, Results result, RawData rawData)
        {
            // Parts are stored as given. Null is accepted here, and Dispose checks for it before
            // use.
            this.Information = information;
            this.Parameters = parameters;
            this.Results = result;
            this.RawData = rawData;
        }

        /// <summary>
        /// Releases all resources used by this <see cref = "Test" />.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all the resources used by this <see cref = "Test" />.
        /// </summary>
        /// <param name = "disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            lock (synchronize)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (this.Information != null) this.Information = null;                        
                        if (this.Parameters != null) this.Parameters = null;
                        if (this.Results != null) this.Results = null;
                        // RawData is the only part that owns lists to clear, so it alone is
                        // disposed. The other parts are only released.
                        if(this.RawData!=null) this.RawData.Dispose();
                    }

                    this.disposed = true;
                }
            }
        }
    }

    /// <summary>
    /// Class for TestResults nodes
    /// </summary>
    [Serializable()]
    [XmlRoot("TestResults")]
    public class TestResults : IDisposable
    {
        /// <summary>
        /// <see cref = "Header" />
        /// </summary>
        [XmlElement("Header")]
        public Header xmlHeader { get; set; }

        /// <summary>
        /// List of <see cref="Test"/>
        /// </summary>
        [XmlElement("Test")]
        public List<Test> TestList { get; set; }

        protected bool disposed = false;
        private Object synchronize = new Object();

        /// <summary>
        /// Creates a new instances of <see cref= "TestResults"/>.
        /// </summary>
        public TestResults()
        {
            xmlHeader = new Header();
            TestList = new List<Test>();
        }

        /// <summary>
        /// Releases unmanaged resources before an instance of this class is reclaimed by garbage collection.
        /// </summary>
        ~TestResults()
        {
            Dispose(false);
        }

        /// <summary>
        /// Overloaded contructor to create a new instances of <see cref= "TestResults"/>.
        /// </summary>
        /// <param name="header">xml <see cref="Header"/> data</param>
        /// <param name="tests"><see cref= "Test"/> data</param>
        public TestResults(Header header, List<Test> tests)
        {
            // Only FileID and TestDate are carried into a fresh Header, and any other header
            // values are dropped. A null header throws NullReferenceException here.
            xmlHeader = new Header()
            {
                FileID = header.FileID,
                TestDate = header.TestDate
            };
            // A null tests list becomes an empty one, so TestList is never null after
            // construction. A non-null list is kept by reference, not copied.
            if (tests != null) TestList = tests;
            else TestList = new List<Test>();
        }

        /// <summary>
        /// Releases all resources used by this <see cref = "TestResults" />.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all the resources used by this <see cref = "TestResults" />.
        /// </summary>
        /// <param name = "disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            lock (synchronize)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (xmlHeader != null) xmlHeader = null;
                        if (TestList != null)
                        {
                            // Clear empties the list object itself, so a list passed into the
                            // TestResults constructor is also emptied for any other holder of it.
                            TestList.Clear();
                            TestList = null;
                        }
                    }

                    this.disposed = true;
                }
            }
        }
    }
}
