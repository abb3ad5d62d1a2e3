using System;
using System.IO;
using System.Collections;
using System.Reflection;

using OpenAccess.SPI;
using OpenAccess.SPI.Util;

namespace Renvizo.OpenAccess.Tools
{
	/// <summary>
	/// class used to provide a log buffer.
	/// </summary>
	[Serializable]
	sealed class Msg
	{
		public string val;
		public int kind;

		internal Msg(string s, int k)
		{
			val = s;
			kind = k;
		}
	}

	/// <summary>
	/// Schema create/migrate job that can run in a separate AppDomain
	/// and buffers its log messages for the caller.
	/// </summary>
	[Serializable]
	public sealed class SchemaTask : DomainCrosser, IOutputAdapter
	{
		public SchemaProperties schemaProps;
		public SchemaCreateProperties schemaCreateProps;
		public SchemaUpdateProperties schemaUpdateProps;
		public bool create;
		public string assembly;
		public ArrayList references;

		internal ArrayList messages;
		internal string outputName;

		public SchemaTask()
		{
			schemaProps = new SchemaProperties();
			schemaCreateProps = new SchemaCreateProperties();
			schemaUpdateProps = new SchemaUpdateProperties();
			messages = new ArrayList();
		}

		/// <summary>
		/// setup method to be called before invoking the function.
		/// </summary>
		/// <param name="c">true if this is a creation job.</param>
		/// <param name="ass">assembly to be procressed</param>
		/// <param name="r">references to be considered.</param>
		internal void Setup(bool c, string ass, ArrayList r)
		{
			create = c;
			assembly = ass;
			references = r;
		}

		/// <summary>
		/// our main implementation method
		/// </summary>
		protected override void Perform()
		{
			try
			{
				ISchemaAdapter schemaAdapter = Backends.GetGenieBackend().GetSchemaAdapter();
				Assembly a = Assembly.LoadFrom(assembly);
				if (create)
				{
					outputName = schemaAdapter.Create(
						a,
						references,
						schemaProps,
						schemaCreateProps,
						this);
				}
				else
				{
					outputName = schemaAdapter.Update(
						a,
						references,
						schemaProps,
						schemaUpdateProps,
						this);
				}
			}
			catch(AssemblyNotFoundException exc)
			{
				LogError(exc.Message + "Please make sure that all assemblies referenced by " + assembly + " are passed with 'References=' or 'ProjectReferences='");
			}
		}

		/// <summary>
		/// callback to set a return val
		/// </summary>
		/// <param name="o"></param>
		protected override void LoadResult(object o)
		{
			object[] oa = (object[])o;
			// Messages from the child are appended to the parent's list, which then holds both
			// sets.
			foreach (Msg m in (ArrayList)oa[0])
			{
				messages.Add(m);
			}
			// This overrides outputName in the parent; it is null when the child produced no
			// script.
			outputName = (string)oa[1];
		}

		/// <summary>
		/// callback to retrieve a return val
		/// </summary>
		/// <returns></returns>
		protected override object StoreResult()
		{
			// The layout [messages, outputName] must match the unpacking in LoadResult.
			object[] oa = new object[2];
			oa[0] = messages;
			oa[1] = outputName;
			return oa;
		}

		// logging to ourselfes is no good for appdomains, anyway...
		public void LogInfo(string m)
		{
			// Kinds are 0 for info, 1 for warning and 2 for error; DoOutput maps them back, and
			// any other kind is logged as info.
			messages.Add(new Msg(m, 0));
		}

		public void LogWarning(string m)
		{
			messages.Add(new Msg(m, 1));
		}

		public void LogError(string m)
		{
			messages.Add(new Msg(m, 2));
		}

		/// <summary>
		/// write output
		/// </summary>
		/// <param name="log"></param>
		internal void DoOutput(IOutputAdapter log)
		{
			foreach (Msg m in messages)
			{
				switch (m.kind)
				{
					default: log.LogInfo(m.val); break;
					case 1: log.LogWarning(m.val); break;
					case 2: log.LogError(m.val); break;
				}
			}
		}
	}
}
