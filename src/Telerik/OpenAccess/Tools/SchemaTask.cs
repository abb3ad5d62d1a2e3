/*
 * SchemaTask holds the options filled in from command-line parsing, runs one schema operation
 * against a loaded assembly, and collects what it reports as messages. Perform logs the rebuilt
 * command line, obtains a schema adapter, and picks exactly one operation from the mode flags. It
 * passes the shared schemaProps and the matching per-mode properties to that operation, with the
 * task itself as the output adapter. HandleResult reads the returned dictionary into outputName,
 * dburl and logged warnings or errors. StoreResult packs messages, outputName and dburl into a
 * three-element array, and LoadResult reads them back in the same order. DoOutput replays the
 * collected messages to another IOutputAdapter.
 */
namespace Telerik.OpenAccess.Tools
{
	using System;
	using System.Reflection;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using System.IO;

	using Telerik.OpenAccess.SPI;
	using Telerik.OpenAccess.SPI.Util;
	using Telerik.OpenAccess.Metadata;
	
	/// <summary>
     /// A task that will perform the actions given by the command-line
	/// arguments.
	/// </summary>
	[Serializable]
    public sealed class SchemaTask : DomainCrosser, IOutputAdapter
    {

      /// <summary>
      /// These are the <b>public</b> instance fields that will be used for
      /// command-line parsing. 
      /// </summary>
		public SchemaProperties schemaProps;
		public SchemaCreateProperties schemaCreateProps;
		public SchemaUpdateProperties schemaUpdateProps;
		public DatabaseCreationProperties dbCreateProps;
		public SQLExecutionProperties executionProps;
		public DumpSchemaProperties dumpProps;

		/// <summary>
		/// Perform tests these flags in a fixed order: execute, dbCreate, create, migrate, then
		/// dumpschema. Only the first true one runs, so with both create and migrate set only
		/// Create is called, even though LogStart writes both switches.
		/// </summary>
		public bool execute, migrate, create, dumpschema, dbCreate;
		public string assembly;
		public List<string> references;

		/// <summary>
		/// Holds Msg entries of kind 0 (info), 1 (warning) or 2 (error). The Log methods and
		/// LoadResult add to it, and DoOutput reads it.
		/// </summary>
		internal ArrayList messages;
		/// <summary>
		/// Set from the "SQLFILE" result key or by LoadResult. Setup copies it into the script or
		/// dump file name, so it must already hold a value before Setup runs.
		/// </summary>
		internal string outputName;
		internal string dburl;

      
		public SchemaTask()
        {
          schemaProps = new SchemaProperties();
          schemaCreateProps = new SchemaCreateProperties();
          schemaUpdateProps = new SchemaUpdateProperties();
          dbCreateProps = new DatabaseCreationProperties();
          executionProps = new SQLExecutionProperties();
          dumpProps = new DumpSchemaProperties();

          messages = new ArrayList();
        }

		internal void Setup(bool c, bool mi, bool dbcreate, bool exec, bool dmp, string ass, List<string> r, bool ia)
        {
			create = c;
			migrate = mi;
			execute = exec;
			dumpschema = dmp;
			assembly = ass;
			references = r;
			dbCreate = dbcreate;

			// Execute takes precedence over dump. Only the execute path switches schemaProps to
			// Direct, while the dump path forces Direct off.
			if (exec)
            {
				executionProps.SQLScriptFile = outputName;
				schemaProps.Direct = true;
            }
			else
            {
				if (dumpschema)
                {
	        	  dumpProps.File = outputName;
					// still need a connection
					schemaProps.Direct = false;
                }
            }
        }

		private void LogStart()
        {
          StringBuilder sb = new StringBuilder(500);
          // The logged line starts with the tool's own assembly path, followed by one switch per
          // active mode, each with its unparsed properties.
          sb.Append(GetType().Assembly.Location);
          
          if (migrate)
          {
 	          sb.Append(" -migrate");
              ArgumentParser.UnparseProperties(schemaUpdateProps, sb);
          }

          if (create)
          {
 	          sb.Append(" -create");
              ArgumentParser.UnparseProperties(schemaCreateProps, sb);
          }
			
          if (dbCreate)
          {
 	          sb.Append(" -databaseCreate");
          }

          if (dumpschema)
          {
 	          sb.Append(" -dump");
          }


          if (execute)
          {
            sb.Append(" -executeSql");
            // assume it already has the correct name
            sb.Append(" -sqlScriptFile:").Append(executionProps.SQLScriptFile);
          }

          // The shared schema properties are appended once, after all mode switches, whatever mode
          // is active.
          ArgumentParser.UnparseProperties(schemaProps, sb);
				  
          sb.Append(" -assembly:").Append(assembly);
          // A null references list would throw here, before any schema work starts.
          foreach (string s in references)
          {
            sb.Append(" -reference:").Append(s);
          }
				  
          LogInfo(sb.ToString());
          // Clearing the length reuses the builder for the second info message, which carries the
          // version banner.
          sb.Length = 0;
          string version = typeof(Backends).Assembly.GetName().Version.ToString();
          sb.Append("Telerik AD").Append(" ").Append("Telerik Data Access").Append(" SchemaTool, Version ").Append(version).Append(", ").Append("Copyright (C) 1996-2015 Telerik AD");
          LogInfo(sb.ToString());
        }

        private void HandleResult(Dictionary<string, object> result)
        {
			// A missing key yields null, so each call overwrites both outputName and dburl,
			// possibly with null. A present key whose value is not a string throws on the cast.
			outputName = result.ContainsKey("SQLFILE") ? (string)result["SQLFILE"] : null;
			dburl = result.ContainsKey("DBURL") ? (string) result["DBURL"] : null;
			IList warnings = result.ContainsKey("WARNINGS") ? (IList) result["WARNINGS"] : null;
			if (warnings != null && warnings.Count > 0)
			{
				foreach (object warning in warnings)
				{
					if (warning != null)
					{
						// Warning objects are read through dynamic property lookup. An object with
						// no Message is logged as a warning using its ToString text.
						string message = ILSchema.GetDynamicProperty(warning, "Message", null);
						if (message == null)
						{
							LogWarning(warning.ToString(), null);
						}
						else
						{
							// IsWarning defaults to true, so only an entry whose IsWarning is
							// explicitly false is logged as an error.
							bool isWarning = ILSchema.GetDynamicProperty(warning, "IsWarning", true);
							string help = ILSchema.GetDynamicProperty(warning, "HelpKeyword", null);

							if (isWarning)
							{
								LogWarning(message, help);
							}
							else
							{
								LogError(message, help);
							}
						}
					}
				}
			}
        }

      
		protected override void Perform()
		{
			LogStart();

			try
            {
  			  // The adapter is obtained before the assembly is loaded, so a load failure happens
  			  // after it exists.
  			  ISchemaAdapter schema = Backends.GetGenieBackend().GetSchemaAdapter();
 				  
			  Assembly a = Assembly.LoadFrom(assembly);

			  // VDB beta. For now the assumption is the user uses the beta
			  AppDomain.CurrentDomain.SetData("VistaDBUseDesignTimeLicense", true);

			  if (execute)
              {
				HandleResult(schema.ExecuteScript(a, references, schemaProps, executionProps, this));
              }
			  else
              {
			       if (dbCreate)
                   {
					 HandleResult(schema.CreateDatabase(a, references, schemaProps, dbCreateProps, this));
                   } 
                   else
                   {
			            if (create)
			            {
				          HandleResult(schema.Create(a, references, schemaProps, schemaCreateProps, this));
			            }
			            else
			            {
				          if (migrate)
				          {
                              HandleResult(schema.Update(a, references, schemaProps, schemaUpdateProps, this));
				          }
				          else
				          {
				            if (dumpschema)
				            {
    			              HandleResult(schema.DumpSchema(a, references, schemaProps, dumpProps, this));
				            }
				          }
			            }
                   }
              }
            }
           catch (AssemblyNotFoundException ex)
            {
               LogError(ex.Message + "Please make sure that all assemblies referenced by " + this.assembly + " are passed with 'References=' or 'ProjectReferences='.", 
                 "MakeSureAllAssembliesAreGiven");
            }
        }

        /// <summary>
        /// Deserialize the result from a temporary file.
        /// @param o the Deserialized object, containing the confirmation
        /// </summary>
        protected override void LoadResult(object o)
        {
          // Expects the array built by StoreResult: index 0 is the message list, 1 is outputName,
          // 2 is dburl. Messages are appended to any already collected, not replacing them.
          object[] array = (object[])o;
          foreach (Msg m in (ArrayList)array[0])
          {
            messages.Add(m);
          }
  			outputName = (string)array[1];
  			dburl = (string)array[2];
        }

        /// <summary>
        /// Serialize the result into a temporary file.
		/// If you are changing this method, also change the LoadResult() method, please.
        /// </summary>
		/// <returns>the object that should be serialized. Could be an arbitrary object</returns>
		protected override object StoreResult()
		{
			// The slot order here is the contract LoadResult depends on; reordering one side
			// without the other would mis-cast the fields.
			object[] array = new object[3];
			array[0] = messages;
			array[1] = outputName;
			array[2] = dburl;
			return array;
		}

      public void LogInfo(String m)
        {
          messages.Add(new Msg(m, 0, null));
        }

      public void LogWarning(String m, String h) {
          messages.Add(new Msg(m, 1, h));
      }
      public void LogError(String m, String h)
        {
          messages.Add(new Msg(m, 2, h));
        }

      /**
       * Used to write the output for the task to an arbitrary
       * Output target.
       * @param log the output log to write the messages to
       */
      internal void DoOutput(IOutputAdapter log)
        {
          foreach (Msg msg in messages)
          {
            // Kind 2 maps to error and kind 1 to warning. Every other value, including 0, is
            // passed on as info without its help keyword.
            switch (msg.kind)
            {
              case 2: log.LogError(msg.val, msg.help);
                break;
              case 1: log.LogWarning(msg.val, msg.help);
                break;
              default: log.LogInfo(msg.val);
                break;
            }
          }
        }
    }
}
