namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface
{
	using System.Xml.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.resmed.com.au/WebService/")]
	public class AlarmStatusType
	{
		private AlarmPriorityType priorityField;

		private bool priorityFieldSpecified;

		private string valueField;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public AlarmPriorityType priority
		{
			get
			{
				return this.priorityField;
			}

			set
			{
				this.priorityField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool prioritySpecified
		{
			get
			{
				return this.priorityFieldSpecified;
			}

			set
			{
				this.priorityFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value
		{
			get
			{
				return this.valueField;
			}

			set
			{
				this.valueField = value;
			}
		}
	}
}
