using System;
using System.IO;
using System.Collections;
using System.Security.Policy;
using System.Reflection;

using OpenAccess.SPI;
using OpenAccess.SPI.Util;

namespace Renvizo.OpenAccess.Tools
{
	/// <summary>
	/// base class that crosses AppDomains and collects the results.
	/// </summary>
	[Serializable]
	public abstract class DomainCrosser
	{
		/// <summary>
		/// The table is static and lives once per domain. Results pushed from the child land in the
		/// parent's copy because PushResult runs through the parent's DoCallBack.
		/// </summary>
		static Hashtable results = new Hashtable();
		/// <summary>
		/// Starts at 1, so the first id from ResultID is 2.
		/// </summary>
		static int cnt = 1;

		AppDomain parentDomain;
		int myId;

		/// <summary>
		/// carries a result from the foreign domain back to the caller's domain.
		/// </summary>
		[Serializable]
		public sealed class Result
		{
			internal object result;
			internal int id;
			internal Result(object o, int i)
			{
				result = o;
				id = i;
			}

			public void PushResult()
			{
				DomainCrosser.Push(this);
			}
		}

		// These methods (should) implement the runner.

		/// <summary>
		/// implement this method in the subclass to define a job function that runs in a foreign domain.
		/// It cannot access stuff like the Output properties of a Task.
		/// </summary>
		protected abstract void Perform();

		/// <summary>
		/// implement this method (if you cross domains) to return the computed result in the privatized domain.
		/// </summary>
		/// <returns></returns>
		protected virtual object StoreResult()
		{
			return null;
		}

		/// <summary>
		/// This method is called in the caller's domain with the result stored by StoreResult(), or null.
		/// </summary>
		/// <param name="o">the return result of StoreResult</param>
		protected virtual void LoadResult(object o)
		{
		}

		/// <summary>
		/// This method is called in the caller's domain after the foreign domain was freed.
		/// </summary>
		protected virtual void AfterDomainClosed()
		{
		}

		/// <summary>
		/// public interface with flag
		/// </summary>
		/// <param name="cross">true if you want to run the job in another AppDomain</param>
		public void Run(bool cross)
		{
		   if (cross)
		   {
			   CrossDomainRun();
		   }
		   else
		   {
			   Perform();
		   }
		}

		/// <summary>
		/// straightforward method to call in another appdomain.
		/// </summary>
		public void InAnotherDomain()
		{
			try
			{
				// call the controller method.
				Perform();
			}
			finally
			{
				// Runs in a finally block, so messages gathered before an exception still reach
				// the parent.
				object o = StoreResult();
				if (o != null)
				{
					Result r = new Result(o, myId);
					parentDomain.DoCallBack(new CrossAppDomainDelegate(r.PushResult));
				}
			}
		}

		private string ObtainApplicationBase()
		{
            string s = Path.GetDirectoryName(GetType().Assembly.CodeBase);
			// Removes the "file:\" prefix that GetDirectoryName leaves after a file URI.
			if (s.StartsWith("file:\\"))
			{
				s = s.Substring(6);
			}
			// With no drive letter the path is treated as a network share and "\\" is added back
			// in front.
			if (String.Compare(s.Substring(1, 1), ":") != 0)
			{
				s = "\\\\" + s;
			}
			return s;
		}

		private void CrossDomainRun()
		{
			parentDomain = AppDomain.CurrentDomain;
			myId = ResultID();
			AppDomainSetup setup = new AppDomainSetup();
			setup.LoaderOptimization = LoaderOptimization.SingleDomain;
			setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			// make sure that the appbase points in the proper location
			setup.ApplicationBase = ObtainApplicationBase();

			AppDomain ad = AppDomain.CreateDomain(
				"OpenAccessSchemaToolDomain",
				// grant the same rights as we have in the parent domain
				new Evidence(AppDomain.CurrentDomain.Evidence),
				setup);

			// While the child runs, the parent resolves requests for this tool's own assembly.
			// Deserializing this object or its result needs that assembly.
			ResolveEventHandler handler = new ResolveEventHandler(this.ResolveAssemblyEventHandler);

			try
			{
				AppDomain.CurrentDomain.AssemblyResolve += handler;
				ad.DoCallBack(new CrossAppDomainDelegate(InAnotherDomain));
			}
			finally
			{
				AppDomain.CurrentDomain.AssemblyResolve -= handler;
				// The result is popped only after unload. Push happened during DoCallBack, so it
				// is already in the table, or absent if nothing was stored.
				AppDomain.Unload(ad);
				LoadResult(Pop(myId));
				AfterDomainClosed();
			}
		}

		// we appear to need this
		public Assembly ResolveAssemblyEventHandler(object sender, ResolveEventArgs args)
		{
            string nam = args.Name;
			int i = nam.IndexOf(',');
			if (i > 0)
			{
				nam = nam.Substring(0, i);
			}
            Assembly a = GetType().Assembly;
			if (a.GetName().Name == nam)
			{
				return a;
			}
			return null;
		}

		// methods to communicate the results

		internal static void Push(Result r)
		{
			// All table access is locked on the same table so ids and entries stay consistent.
			lock (results)
			{
				results[r.id] = r;
			}
		}

		internal static object Pop(int i)
		{
			lock (results)
			{
				if (results.ContainsKey(i))
				{
					Result r = results[i] as Result;
					results.Remove(i);
					return r.result;
				}
				return null;
			}
		}

		static int ResultID()
		{
			lock (results)
			{
				return ++cnt;
			}
		}
	}
}
