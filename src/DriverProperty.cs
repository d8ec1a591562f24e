/*
 * Supplies this driver's edit-time properties. It builds the settings panel for a requested group
 * name and produces summaries by building a panel and asking it for its summary. It also reads the
 * driver and maker names from this namespace's String resource and creates the tag-data helper.
 * GetPropertySummary goes through NewGUI, so the group names it passes must match those NewGUI
 * recognises.
 */
namespace BradeVel.Drivers.LS_XGTE
{
	using BradeVel.BaseClasses.EditDriver;
	using System;
	using System.Reflection; // <-- Assembly
	using System.Resources;	// <-- ResourceManager

	public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		public DriverProperty()
		{
		}

		//----------------------------------------------------------------------
		// Driver Variable Edit
		//----------------------------------------------------------------------
		public override IDriverControl NewGUI(uint DriverID, string Group)
		{
			IDriverControl ctl = null;

			// Group names must match exactly, including case. The three device groups all get a
			// plain DeviceControl.
			if( Group == "guiportlan" )
				ctl = new PortControl();
			else if( Group == "guimachinelan" )
				ctl = new MachineLANControl_TAG(this, DriverID);

			else if( Group == "guibitdevice" )
				ctl = new DeviceControl();
			else if( Group == "guiworddevice" )
				ctl = new DeviceControl();
			else if( Group == "guidsystemdevice" )
				ctl = new DeviceControl();
			
			// Any other group name returns null here, before the casts, so callers must handle a
			// null control.
			if( ctl == null )
				return null;
			
			(ctl as DriverControl).DriverAPIs = DriverAPIs(DriverID);
			(ctl as DriverControl).Group = Group;

			return ctl;
		}

		//----------------------------------------------------------------------
		// Driver Query
		//----------------------------------------------------------------------
		public override uint InQuiry(uint DriverID, string Key)
		{
			return base.InQuiry(DriverID, Key);
		}

		//----------------------------------------------------------------------
		// Property Summary
		//----------------------------------------------------------------------
		public override object GetPropertySummary(uint DriverID, string strKey)
		{
			DriverControl dc = null;

			// Only two keys map to panels. For example, "[node,summary]" builds the
			// "guimachinelan" panel and returns its GetSummary result; any other key returns null.
			switch( strKey )
			{
			case "[node,summary]":
				dc = NewGUI(DriverID, "guimachinelan")as DriverControl;
				break;
			case "[lan,summary]":
				dc = NewGUI(DriverID, "guiportlan")as DriverControl;
				break;
			}

			if( dc == null )
				return null;
			return dc.GetSummary();
		}

		//----------------------------------------------------------------------
		// Driver Name
		//----------------------------------------------------------------------
		public override object GetPropertyName(uint DriverID)
		{
			// The resource base name comes from the runtime type's namespace, so a subclass in
			// another namespace would look up a different resource.
			string strName = string.Format("{0}.String", this.GetType().Namespace);
			ResourceManager resManager = new ResourceManager(strName, Assembly.GetExecutingAssembly());
			return resManager.GetString("Name");
		}

		//----------------------------------------------------------------------
		// Maker Name
		//----------------------------------------------------------------------
		public override object GetPropertyMakerName(uint DriverID)
		{
			string strName = string.Format("{0}.String", this.GetType().Namespace);
			ResourceManager resManager = new ResourceManager(strName, Assembly.GetExecutingAssembly());
			return resManager.GetString("MakerName");
		}

		//----------------------------------------------------------------------
		// Tag Data
		//----------------------------------------------------------------------
		public override BradeVel.BaseClasses.EditDriver.TagData.DriverTagData NewDriverTagDataHelper()
		{
			return new TagData.LS_XGTE_DriverTagData(MyPlcCode, UseUnicode, this, LS_XGTESeries.Instance);
		}
	}
}
