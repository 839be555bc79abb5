namespace BraviNo.PerfService.ServiceReference1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MyTestEnum", Namespace="http://schemas.datacontract.org/2004/07/WcfService")]
    public enum MyTestEnum {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        B,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MyTestEnumNumbered", Namespace="http://schemas.datacontract.org/2004/07/WcfService")]
    public enum MyTestEnumNumbered {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        B = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IPatientManager")]
    public interface IPatientManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestVoid", ReplyAction="http://tempuri.org/IPatientManager/TestVoidResponse")]
        void TestVoid(CompositeType[] l);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/GetData", ReplyAction="http://tempuri.org/IPatientManager/GetDataResponse")]
        string GetData(int value, string test);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestFaultContract", ReplyAction="http://tempuri.org/IPatientManager/TestFaultContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BraviNo.PerfService.ServiceReference1.ErrorDetails), Action="http://tempuri.org/IPatientManager/TestFaultContractErrorDetailsFault", Name="ErrorDetails", Namespace="http://schemas.datacontract.org/2004/07/WcfService")]
        string TestFaultContract(int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/GetDataUsingDataContract", ReplyAction="http://tempuri.org/IPatientManager/GetDataUsingDataContractResponse")]
        CompositeType GetDataUsingDataContract(CompositeType composite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestSerializableAttrAndBackingField", ReplyAction="http://tempuri.org/IPatientManager/TestSerializableAttrAndBackingFieldResponse")]
        void TestSerializableAttrAndBackingField(TestSerializableAttr composite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestLinqXElement", ReplyAction="http://tempuri.org/IPatientManager/TestLinqXElementResponse")]
        System.Xml.XmlElement TestLinqXElement(System.Xml.XmlElement input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestStream", ReplyAction="http://tempuri.org/IPatientManager/TestStreamResponse")]
        void TestStream(System.IO.Stream s);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestDelayedFault", ReplyAction="http://tempuri.org/IPatientManager/TestDelayedFaultResponse")]
        void TestDelayedFault();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestListOfList", ReplyAction="http://tempuri.org/IPatientManager/TestListOfListResponse")]
        BraviNo.PerfService.ServiceReference1.MyCollection[] TestListOfList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestListOfByteArray", ReplyAction="http://tempuri.org/IPatientManager/TestListOfByteArrayResponse")]
        byte[][] TestListOfByteArray(BraviNo.PerfService.ServiceReference1.ListOfByteArray[] files);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestRecursive2", ReplyAction="http://tempuri.org/IPatientManager/TestRecursive2Response")]
        BraviNo.PerfService.ServiceReference1.Parent[] TestRecursive2();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestURIasInput", ReplyAction="http://tempuri.org/IPatientManager/TestURIasInputResponse")]
        System.Uri TestURIasInput(System.Uri uri);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestByteArray", ReplyAction="http://tempuri.org/IPatientManager/TestByteArrayResponse")]
        BraviNo.PerfService.ServiceReference1.MyFileInfo TestByteArray(byte[] bytes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestEmptyClassResponse", ReplyAction="http://tempuri.org/IPatientManager/TestEmptyClassResponseResponse")]
        BraviNo.PerfService.ServiceReference1.EmptyClass TestEmptyClassResponse();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestSesion", ReplyAction="http://tempuri.org/IPatientManager/TestSesionResponse")]
        int TestSesion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestRefKeyWord", ReplyAction="http://tempuri.org/IPatientManager/TestRefKeyWordResponse")]
        bool TestRefKeyWord(ref string str, out int x);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestDictionary", ReplyAction="http://tempuri.org/IPatientManager/TestDictionaryResponse")]
        BraviNo.PerfService.ServiceReference1.MyCustomDict TestDictionary();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestGenericDictionary", ReplyAction="http://tempuri.org/IPatientManager/TestGenericDictionaryResponse")]
        System.Collections.Generic.Dictionary<BraviNo.PerfService.ServiceReference1.ClassWithNullables, System.Collections.Generic.Dictionary<BraviNo.PerfService.ServiceReference1.ClassWithDecimal, string>> TestGenericDictionary();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestHeader", ReplyAction="http://tempuri.org/IPatientManager/TestHeaderResponse")]
        string TestHeader();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestObjectArray", ReplyAction="http://tempuri.org/IPatientManager/TestObjectArrayResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.CompositeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Parent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Child))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Toy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.TeddyBear))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.BlackSheep))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Child[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.UselessParent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.CompositeType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ErrorDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.TestSerializableAttr))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyCollection[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyCollection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ListOfByteArray[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ListOfByteArray))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Parent[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyFileInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.EmptyClass))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyCustomDict))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ClassWithDecimal))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyStruct))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ClassWithNullables))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyAbstract))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyConcrete1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyConcrete2))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyTestEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyTestEnumNumbered))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Wrap))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyAbstract[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.WrappedCollectionDataContract))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<BraviNo.PerfService.ServiceReference1.ClassWithNullables, System.Collections.Generic.Dictionary<BraviNo.PerfService.ServiceReference1.ClassWithDecimal, string>>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<BraviNo.PerfService.ServiceReference1.ClassWithDecimal, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<double>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<float>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<int>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        object[] TestObjectArray();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestObjectAsInput", ReplyAction="http://tempuri.org/IPatientManager/TestObjectAsInputResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.CompositeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Parent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Child))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Toy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.TeddyBear))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.BlackSheep))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Child[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.UselessParent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.CompositeType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ErrorDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.TestSerializableAttr))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyCollection[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyCollection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ListOfByteArray[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ListOfByteArray))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Parent[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyFileInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.EmptyClass))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyCustomDict))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ClassWithDecimal))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyStruct))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.ClassWithNullables))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyAbstract))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyConcrete1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyConcrete2))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyTestEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyTestEnumNumbered))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.Wrap))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.MyAbstract[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BraviNo.PerfService.ServiceReference1.WrappedCollectionDataContract))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<BraviNo.PerfService.ServiceReference1.ClassWithNullables, System.Collections.Generic.Dictionary<BraviNo.PerfService.ServiceReference1.ClassWithDecimal, string>>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<BraviNo.PerfService.ServiceReference1.ClassWithDecimal, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<double>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<float>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<int>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        object TestObjectAsInput(object input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestDecimal", ReplyAction="http://tempuri.org/IPatientManager/TestDecimalResponse")]
        BraviNo.PerfService.ServiceReference1.ClassWithDecimal TestDecimal(BraviNo.PerfService.ServiceReference1.ClassWithDecimal cwd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/SavePatientAccount", ReplyAction="http://tempuri.org/IPatientManager/SavePatientAccountResponse")]
        void SavePatientAccount();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/VoidException", ReplyAction="http://tempuri.org/IPatientManager/VoidExceptionResponse")]
        void VoidException();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestXmlDoc", ReplyAction="http://tempuri.org/IPatientManager/TestXmlDocResponse")]
        System.Xml.XmlElement TestXmlDoc();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestTransactions", ReplyAction="http://tempuri.org/IPatientManager/TestTransactionsResponse")]
        bool TestTransactions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/True", ReplyAction="http://tempuri.org/IPatientManager/TrueResponse")]
        bool True();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestUriAsReturnVal", ReplyAction="http://tempuri.org/IPatientManager/TestUriAsReturnValResponse")]
        System.Uri TestUriAsReturnVal();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestRecursive", ReplyAction="http://tempuri.org/IPatientManager/TestRecursiveResponse")]
        BraviNo.PerfService.ServiceReference1.Parent TestRecursive(BraviNo.PerfService.ServiceReference1.Parent parent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestLarge", ReplyAction="http://tempuri.org/IPatientManager/TestLargeResponse")]
        string[] TestLarge(int limit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestAbstract", ReplyAction="http://tempuri.org/IPatientManager/TestAbstractResponse")]
        BraviNo.PerfService.ServiceReference1.MyAbstract TestAbstract(BraviNo.PerfService.ServiceReference1.MyAbstract value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestEnum", ReplyAction="http://tempuri.org/IPatientManager/TestEnumResponse")]
        BraviNo.PerfService.ServiceReference1.MyTestEnum TestEnum(BraviNo.PerfService.ServiceReference1.MyTestEnum value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestEnum2", ReplyAction="http://tempuri.org/IPatientManager/TestEnum2Response")]
        int TestEnum2(BraviNo.PerfService.ServiceReference1.MyTestEnumNumbered value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestWrappedArray", ReplyAction="http://tempuri.org/IPatientManager/TestWrappedArrayResponse")]
        void TestWrappedArray(BraviNo.PerfService.ServiceReference1.Wrap value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestAbstractArray", ReplyAction="http://tempuri.org/IPatientManager/TestAbstractArrayResponse")]
        BraviNo.PerfService.ServiceReference1.MyAbstract[] TestAbstractArray(BraviNo.PerfService.ServiceReference1.MyAbstract[] value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestCollectionDataContract", ReplyAction="http://tempuri.org/IPatientManager/TestCollectionDataContractResponse")]
        BraviNo.PerfService.ServiceReference1.MyCollection TestCollectionDataContract(BraviNo.PerfService.ServiceReference1.MyCollection value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestWrappedCollectionDataContract", ReplyAction="http://tempuri.org/IPatientManager/TestWrappedCollectionDataContractResponse")]
        BraviNo.PerfService.ServiceReference1.WrappedCollectionDataContract TestWrappedCollectionDataContract(BraviNo.PerfService.ServiceReference1.WrappedCollectionDataContract wr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestArray", ReplyAction="http://tempuri.org/IPatientManager/TestArrayResponse")]
        string TestArray(string[] value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestNullable", ReplyAction="http://tempuri.org/IPatientManager/TestNullableResponse")]
        string TestNullable(System.Nullable<int> nullableInt, System.Nullable<System.DateTime> nullableDateTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/TestNullable2", ReplyAction="http://tempuri.org/IPatientManager/TestNullable2Response")]
        BraviNo.PerfService.ServiceReference1.ClassWithNullables TestNullable2(BraviNo.PerfService.ServiceReference1.ClassWithNullables c);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPatientManager/GetOutData", ReplyAction="http://tempuri.org/IPatientManager/GetOutDataResponse")]
        string GetOutData(out int value);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IService2")]
    public interface IService2 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetOutData_IService2", ReplyAction="http://tempuri.org/IService2/GetOutData_IService2Response")]
        string GetOutData_IService2(out int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetData_IService2", ReplyAction="http://tempuri.org/IService2/GetData_IService2Response")]
        string GetData_IService2(int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService2/GetDataUsingDataContract2", ReplyAction="http://tempuri.org/IService2/GetDataUsingDataContract2Response")]
        BraviNo.PerfService.ServiceReference1.CompositeType GetDataUsingDataContract2(BraviNo.PerfService.ServiceReference1.CompositeType composite);
    }
}
