using System.Collections;

using OpenAccess.SPI.Util;

namespace Renvizo.OpenAccess.Tools
{
	/// <summary>
	/// This class bundles the ILSchema task arguments.
	/// </summary>
	class ILSchemaProperties 
	{		
		/// <summary>Run this tool in debug mode (default: false)</summary>
		[Argument("Run this tool in debug mode (default: false)", true)]
		internal bool Debug 
		{
			get {return debug;}
			set {debug = value;}
		}

		/// <summary>
		/// The command line sets this through ArgumentParser; the build task sets it through
		/// OpenAccessSchemaTool.Debug.
		/// </summary>
		bool debug = false;

		/// <summary>Create a new schema</summary>
		[Argument("Create a new schema", "")]
		internal bool Create 
		{
			get {return create;}
			set {create = value;}
		}

		bool create = false;

        /// <summary>Migrate an existing schema</summary>
        [Argument("Migrate an existing schema", "")]
		internal bool Migrate
		{
			get {return migrate;}
			set {migrate = value;}
		}

		bool migrate = false;

        /// <summary>Assembly with persistent classes</summary>
		[Argument("Assembly with persistent classes", "filename")]
		internal string Assembly
		{
			get {return assemblyFileName;}
			set {assemblyFileName = value;}
		}

        /// <summary>
        /// Stays null unless -assembly is given; CheckArgs rejects null unless help is requested.
        /// </summary>
        string assemblyFileName = null;

		/// <summary>Display this help</summary>
		[Argument("Display this help", "")]
		internal bool Help 
		{
			get {return help;}
			set {help = value;}
		}

		bool help = false;

		/// <summary>List of referenced assemblies</summary>
		[Argument("List of referenced assemblies", "filelist")]
		internal ArrayList Reference 
		{
			get {return referencedAssemblies;}
			set {referencedAssemblies = value;}
		}

		/// <summary>
		/// Starts empty rather than null, so the adapter always gets a list even when no -reference
		/// is given.
		/// </summary>
		ArrayList referencedAssemblies = new ArrayList();
		
	}
}
