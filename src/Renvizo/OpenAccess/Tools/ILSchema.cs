/*
 * Command-line entry point that creates or migrates a database schema from an assembly of
 * persistent classes. Run registers the four option holders with the argument parser, fills them
 * from the command line in ScanArgs, validates them in CheckArgs, and then dispatches to
 * CreateSchema or UpdateSchema through the backend's schema adapter. Bad arguments print usage and
 * exit with 1. In debug mode other exceptions escape Main; otherwise they are reported as a
 * message and also give exit code 1.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;

using OpenAccess.SPI;
using OpenAccess.SPI.Util;

namespace Renvizo.OpenAccess.Tools
{
	/// <summary>
	/// This class provides functionality to generate an OpenAccess schema
	/// from a class file
	/// </summary>
	class ILSchema
	{
		ILSchemaProperties toolProps = new ILSchemaProperties();

		SchemaProperties schemaProps = new SchemaProperties();
		SchemaCreateProperties schemaCreateProps = new SchemaCreateProperties();
		SchemaUpdateProperties schemaUpdateProps = new SchemaUpdateProperties();
		ArgumentParser argParser = new ArgumentParser();
		TextWriter outStream = Console.Out;
		TextWriter errStream = Console.Error;

		[STAThread]
		static int Main(string[] args)
		{
			return new ILSchema().Run(args);
		}

        const string UsageStringHead = "\nUsage: VSchema [options]";

		int Run(string[] args)
		{
			// The holder types registered here match the instances ScanArgs later passes to Parse,
			// so an option added to any properties class shows up in the usage text and gets
			// filled.
			argParser.AddArguments("General options:", toolProps.GetType());
			argParser.AddArguments("Schema options:", schemaProps.GetType());
			argParser.AddArguments("Options for '-create':", schemaCreateProps.GetType());
			argParser.AddArguments("Options for '-migrate':", schemaUpdateProps.GetType());

			ShowStartupMessage();

			// Only an ArgumentException from parsing or checking leads to the usage text; other
			// exceptions are handled further down.
			try	
			{
				ScanArgs(args);
				CheckArgs();	
			} 
			catch (ArgumentException aex) 
			{
				errStream.WriteLine("\nError: " + aex.Message);
				PrintUsage();
				return 1;
			}

			int retVal = 0;

			// With Debug set, exceptions from the command are not caught here and escape Main
			// unhandled.
			if(toolProps.Debug)
			{
				retVal = RunCommand();
			}
			else
			{
				retVal = RunCommandWithCatch();
			}

			return retVal;
		}

		/// <summary>
		/// When Help is set, all three checks are skipped. Otherwise exactly one of create and
		/// migrate is required, plus an assembly, plus either a URL or both a connection id and a
		/// config file; for example, -connectionId without -config fails.
		/// </summary>
		void CheckArgs()
		{
			if (!toolProps.Help)
			{
				if((! toolProps.Create && ! toolProps.Migrate) || (toolProps.Create && toolProps.Migrate))
				{
					throw new ArgumentException("Please specify either '-create' or '-migrate'");
				}
			}

            if ((!toolProps.Help) && (toolProps.Assembly == null))
            {
                throw new ArgumentException("Please specify assembly filename with '-assembly:<assembly file>'");
            }

			if(! toolProps.Help)
			{
				if (schemaProps.Url == null && (schemaProps.ConnectionId == null || schemaProps.Config == null)) 
				{
					throw new ArgumentException("Please specify database connection URL with '-url:<url>' or connection id and application config file with -connectionId and -config");
				}							
			}
		}

		/// <summary>
		/// The value RunCommand returns is not used: the result is 0 whenever no exception is
		/// thrown, and 1 after printing the message of any exception.
		/// </summary>
		int RunCommandWithCatch()
		{
			try
			{
				RunCommand();
			}
			catch (Exception exc)
			{
				errStream.WriteLine("\nError: " + exc.Message);
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Create is tested first. Usage is printed only when neither flag is set, which can only
		/// pass CheckArgs when Help was given.
		/// </summary>
		int RunCommand()
		{	
			if(toolProps.Create) 
			{
				return CreateSchema();
			}
			else if(toolProps.Migrate)
			{
				return UpdateSchema();
			}
			else
			{
				PrintUsage();
				return 0;
			}
		}

		int CreateSchema()
		{
			ISchemaAdapter schemaAdapter = global::OpenAccess.SPI.Backends.GetGenieBackend().GetSchemaAdapter();
			// The assembly is loaded from the given path into the current domain, and the
			// reference list goes to the adapter as given; the trailing null means no output
			// adapter receives log messages.
			Assembly assembly = Assembly.LoadFrom(toolProps.Assembly);
 
			try
			{
				schemaAdapter.Create(assembly, toolProps.Reference, schemaProps, schemaCreateProps, null);
			}
			catch(AssemblyNotFoundException exc)
			{
				AssemblyNotFound(exc);
			} 

			return 0;
		}

		int UpdateSchema()
		{
			ISchemaAdapter schemaAdapter = global::OpenAccess.SPI.Backends.GetGenieBackend().GetSchemaAdapter();
			Assembly assembly = Assembly.LoadFrom(toolProps.Assembly);
			
			try
			{
				schemaAdapter.Update(assembly, toolProps.Reference, schemaProps, schemaUpdateProps, null);
			}
			catch(AssemblyNotFoundException exc)
			{
				AssemblyNotFound(exc);
			}

			return 0;
		}

		/// <summary>
		/// The caught exception is rethrown as a plain Exception carrying a hint about
		/// '-reference', so RunCommandWithCatch prints it. The two texts are joined with no
		/// separator.
		/// </summary>
		void AssemblyNotFound(AssemblyNotFoundException exc)
		{
			throw new Exception(exc.Message + "Please make sure that all assemblies referenced by " + toolProps.Assembly + " are passed with '-reference'");		
		}

		void ShowStartupMessage() 
		{
			Version ver = typeof(ILSchema).Assembly.GetName().Version;

			outStream.WriteLine("OpenAccess .NET SchemaTool, Version " + ver.ToString());
			outStream.WriteLine("Copyright (C) 1996-2006 Renvizo");
		}

		void PrintUsage() 
		{
			outStream.WriteLine(UsageStringHead);

			string usageText = argParser.GetUsageText();

			outStream.WriteLine(usageText);
		}

		void ScanArgs(string [] args) 
		{
			Object[] argumentHolders = new Object[] { toolProps, schemaProps, schemaCreateProps, schemaUpdateProps };
			argParser.Parse(args, argumentHolders);
		}
	}
}
