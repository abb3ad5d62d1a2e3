namespace Telerik.OpenAccess.SPI
{
    using System;
    using System.ComponentModel;
    using System.Security.Permissions;

    /// <summary>
    /// Contains names and product version information
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ProductConstants
    {
        /// <summary>
        /// Version string for all assemblies.
        /// </summary>
        public const string AssemblyVersion = "2010.1.623.5";

        /// <summary>
        /// Separate version string carried alongside AssemblyVersion; nothing in this file derives
        /// one from the other, so each must be updated on its own.
        /// </summary>
        public const string TFSVersion = "0.0.37.2749";
        /// <summary>
        /// Build stamp kept as a plain eight-digit string; it is never parsed here, so its digit
        /// order is not checked by anything shown.
        /// </summary>
        public const string BuildVersion = "23062010";

        /// <summary>
        /// Strong name key for all assemblies.
        /// </summary>
        public const string PKToken = "7ce17eeaf1d59342";

        /// <summary>
        /// Assembly prefix and namespaces.
        /// </summary>
        public const string TagPrefix = "telerik";

        /// <summary>
        /// Assembly name for main API core.
        /// </summary>
        public const string APIAssemblyName = "Telerik.OpenAccess";

        /// <summary>
        /// Assembly description for main API core.
        /// </summary>
        public const string APIAssemblyDescription = "Telerik OpenAccess ORM .NET 2.0 and .NET 3.0 API assembly.";

        /// <summary>
        /// Assembly name for RIA API core.
        /// </summary>
        public const string RIAAssemblyName = "Telerik.OpenAccess.Ria.Extensions";

        /// <summary>
        /// Assembly description for RIA API core.
        /// </summary>
        public const string RIAAssemblyDescription = "Telerik OpenAccess ORM Ria Extensions for Silverlight 4.";

        /// <summary>
        /// Assembly name for .NET 4.0 API extensions.
        /// </summary>
        public const string API40AssemblyName = "Telerik.OpenAccess.40.Extensions";

        /// <summary>
        /// Assembly description for .NET 4.0 API extensions.
        /// </summary>
        public const string API40AssemblyDescription = "Telerik OpenAccess ORM .NET 4.0 API assembly.";

        /// <summary>
        /// Assembly name for .NET 3.5 API extensions.
        /// </summary>
        public const string API35AssemblyName = "Telerik.OpenAccess.35.Extensions";

        /// <summary>
        /// Assembly description for .NET 3.5 API extensions.
        /// </summary>
        public const string API35AssemblyDescription = "Telerik OpenAccess ORM .NET 3.5 API assembly.";

        /// <summary>
        /// Assembly name for Runtime.
        /// </summary>
        public const string RuntimeAssemblyName = "Telerik.OpenAccess.Runtime";

        /// <summary>
        /// Assembly description for Runtime.
        /// </summary>
        public const string RuntimeAssemblyDescription = "Telerik OpenAccess ORM Runtime assembly. Used in connected scenarios.";

        /// <summary>
        /// Assembly name for Visual Studio addin.
        /// </summary>
        public const string AddinAssemblyName = "Telerik.OpenAccess.SDK.AddIn";

        /// <summary>
        /// Assembly description for Visual Studio addin.
        /// </summary>
        public const string AddinAssemblyDescription = "Telerik OpenAccess ORM Visual Studio Addin. Contains Visual Studio designer implementations.";

        /// <summary>
        /// Assembly name for common designer.
        /// </summary>
        public const string DesignAssemblyName = "Telerik.OpenAccess.Design";

        /// <summary>
        /// Assembly description for common designer.
        /// </summary>
        public const string DesignAssemblyDescription = "Telerik OpenAccess ORM Design. Contains all common designer implementations.";

        /// <summary>
        /// Assembly name for schema tool.
        /// </summary>
        public const string SchemaToolAssemblyName = "vschema";

        /// <summary>
        /// Assembly description for schema tool.
        /// </summary>
        public const string SchemaToolAssemblyDescription = "Telerik OpenAccess ORM Schema Tool. Creates or updates database schemata.";

        /// <summary>
        /// Assembly name for enhancer delivered with containers.
        /// </summary>
        public const string NewEnhancerAssemblyName = "enhancer";

        /// <summary>
        /// Assembly description for enhancer.
        /// </summary>
        public const string NewEnhancerAssemblyDescription = "Telerik OpenAccess ORM Enhancer for Metadata container usage. Injects change tracking and lazy loading code into assembly.";

        /// <summary>
        /// Assembly name for enhancer.
        /// </summary>
        public const string EnhancerAssemblyName = "venhance";

        /// <summary>
        /// Assembly description for enhancer.
        /// </summary>
        public const string EnhancerAssemblyDescription = "Telerik OpenAccess ORM Enhancer. Injects change tracking and lazy loading code into assembly.";

        /// <summary>
        /// Assembly name for adonet2 driver adapter.
        /// </summary>
        public const string Adonet2GenericAssemblyName = "Telerik.OpenAccess.Adonet2";

        /// <summary>
        /// Assembly description for adonet2 driver adapter.
        /// </summary>
        public const string Adonet2GenericAssemblyDescription = "Telerik OpenAccess ORM ADO.NET driver. Generic driver adapter implementation for .NET ADO drivers.";

        /// <summary>
        /// Assembly name for NTDS driver.
        /// </summary>
        public const string NTDSAssemblyName = "Telerik.OpenAccess.NTDS";

        /// <summary>
        /// Assembly name for MySql driver
        /// </summary>
        public const string MySqlAssemblyName = "Telerik.OpenAccess.MySql.Data";

        /// <summary>
        /// Assembly description for MySql driver
        /// </summary>
        public const string MySqlAssemblyDescription = "Telerik OpenAccess ORM MySql driver. Code derived from MySql driver version 1.0.7.";

        /// <summary>
        /// Assembly description for NTDS driver
        /// </summary>
        public const string NtdsAssemblyDescription = "Telerik.OpenAccess.NTDS";

        /// <summary>
        /// Assembly name for reverse engineering tool
        /// </summary>
        public const string ReverseEngineeringAssemblyName = "ReverseEngineering"; 

        /// <summary>
        /// Assembly description for reverse engineering tool
        /// </summary>
        public const string ReverseEngineeringAssemblyDescription = "Telerik OpenAccess ORM standalone reverse engineering tool.";

        /// <summary>
        /// Assembly name addin installer
        /// </summary>
        public const string AddinInstallerAssemblyName = "Telerik.OpenAccess.AddinInstaller";

        /// <summary>Assembly description addin installer.</summary>
        public const string AddinInstallerAssemblyDescription = "Telerik OpenAccess ORM Visual Studio Addin installer. Used to install and check the Visual Studio Addin."; 

        /// <summary>
        /// Assembly name for sdk
        /// </summary>
        public const string SDKAssemblyName = "Telerik.OpenAccess.SDK";

        /// <summary>
        /// Assembly description for sdk
        /// </summary>
        public const string SDKAssemblyDescription = "Telerik OpenAccess ORM SDK. Contains tools required for the build process.";

        /// <summary>
        /// Assembly name for Visual Studio package
        /// </summary>
        public const string VsPackageAssemblyName = "Telerik.OpenAccess.SDK.VSPackage";

        /// <summary>
        /// Assembly description for Visual Studio package
        /// </summary>
        public const string VsPackageAssemblyDescription = "Telerik OpenAccess ORM Visual Studio Package. Contains splash screen and product info implementation.";

        /// <summary>Assembly name for configuration.</summary>
        public const string ConfigAssemblyName = "Telerik.OpenAccess.Config";

        /// <summary>
        /// Product long name.
        /// </summary>
        public const string LongProductName = "Telerik OpenAccess ORM";

        /// <summary>
        /// Product short name.
        /// </summary>
        public const string ProductName = "OpenAccess";

        /// <summary>
        /// Company name.
        /// </summary>
        public const string CompanyName = "Telerik";

        /// <summary>
        /// Copyright message.
        /// </summary>
        public const string CopyrightMessage = "Copyright (C) 1996-2010 Telerik";

        /// <summary>
        /// Qualified assembly name with version and token.
        /// </summary>
        public const string AssemblyQualification =
            ", Version=" + AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PKToken;

        /// <summary>
        /// Assembly name for windows ui binding.
        /// </summary>
        public const string WinUIAssemblyName = "Telerik.OpenAccess.Windows";

        /// <summary>
        /// Assembly description for windows ui binding.
        /// </summary>
        public const string WinUIAssemblyDescription = "Telerik OpenAccess ORM Windows Forms Binding"; 

        /// <summary>
        /// Assembly name for web ui binding.
        /// </summary>
        public const string WebAssemblyName = "Telerik.OpenAccess.Web";

        /// <summary>
        /// Assembly decription for web ui binding.
        /// </summary>
        public const string WebAssemblyDescription = "Telerik OpenAccess ORM Web Binding"; 

        /// <summary>
        /// Assembly name for file generator adapter.
        /// </summary>
        public const string VsFileGeneratorAssemblyName = "Telerik.Data.VsFileGenerator";

        /// <summary>
        /// Assembly description for file generator adapter.
        /// </summary>
        public const string VsFileGeneratorAssemblyDescription = "Telerik OpenAccess ORM Visual Studio T4 code generation adapter."; 

        /// <summary>
        /// Name of the Addin base type implementations which need to be inherited from.
        /// </summary>
        public const string AddinBaseTypeName = "Telerik.OpenAccess.Sdk.Addin.VSAddin.BaseAddin";

        /// <summary>
        /// Assembly name for cluster control.
        /// </summary>
        public const string CacheClusterAssemblyName = "cachecluster";

        /// <summary>
        /// Assembly description for cluster control.
        /// </summary>
        public const string CacheClusterAssemblyDescription = "Telerik OpenAccess ORM 2nd level cache cluster control UI."; 
    }
}
