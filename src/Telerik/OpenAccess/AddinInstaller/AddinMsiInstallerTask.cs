/*
 * Runs as a setup custom action. Install copies the schema and DSL files, writes the add-in
 * registration files and sets registry keys, all through one freshly initialised
 * InstallationPaths. Rollback and Uninstall share one removal routine that deletes the schema and
 * DSL files and removes the keys. Every run ends by copying the accumulated Logger output into the
 * setup log.
 */
namespace Telerik.OpenAccess.AddinInstaller
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration.Install;

    [RunInstaller(true)]
    public class AddinMsiInstallerTask : Installer
    {
        public override void Install(IDictionary stateSaver)
        {
            // The real work runs before base.Install. The private Install logs a failure and
            // rethrows it, so setup aborts and rolls back.
            Install();
            base.Install(stateSaver);
        }

        public override void Commit(IDictionary savedState)
        {
            Context.LogMessage("AddMsiInstaller.Commit called");
            base.Commit(savedState);
        }

        /// <summary>
        /// Rollback reuses the uninstall routine, which swallows its own errors, so a failed
        /// cleanup step does not make the rollback itself fail.
        /// </summary>
        public override void Rollback(IDictionary savedState)
        {
            Uninstall();
            base.Rollback(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            Uninstall();
            base.Uninstall(savedState);
        }

        private void Install()
        {
            try
            {
                var paths = new InstallationPaths();
                // Init runs before any helper uses the paths, and every helper below is built from
                // this one instance.
                paths.Init();

                var schemaFile = new SchemaFile(paths);
                schemaFile.CopyFile();

                var addinFile = new AddinFile(paths);
                addinFile.CreateOrPatchFile();

                var dslFile = new DSLFile(paths);
                dslFile.CopyFile();

                var registry = new RegistryKeyHandling(paths);
                registry.Init();
                registry.CheckKeys(true);
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so setup fails and rolls back when a step fails.
                Logger.AddError(this, "Install Task throws exception [" + ex + "]");
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the setup log receives everything Logger
                // collected, including the error logged just above.
                Context.LogMessage(Logger.GetAll());
            }
        }

        private void Uninstall()
        {
            try
            {
                var paths = new InstallationPaths();
                paths.Init();

                var schemaFile = new SchemaFile(paths);
                schemaFile.DeleteFile();

                var dslFile = new DSLFile(paths);
                dslFile.DeleteFile();

                var registry = new RegistryKeyHandling(paths);
                registry.Init();
                registry.RemoveKeys();
            }
            catch (Exception ex)
            {
                // Unlike in Install, the error is not rethrown: the remaining steps in the try are
                // skipped, but uninstall and rollback still complete.
                Logger.AddError(this, "Uninstall Task throws exception [" + ex + "]");
            }
            finally
            {
                Context.LogMessage(Logger.GetAll());
            }
        }
    }
}
