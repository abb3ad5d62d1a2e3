/*
 * Exercises the schema tool as an MSBuild task under xbuild. Setup writes a project folder with
 * the task's inputs, and XBuild runs it with /p: properties that select one mode per run. The
 * project hands those properties to the task and prints its outputs Made, Url and Existed on one
 * line, which the tests search for. The steps in TaskRunsEveryModeInAChildDomain depend on each
 * other, since each works on the database the step before left behind.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs OpenAccessSchemaTool through xbuild, as a project file that loads it with UsingTask.
    /// </summary>
    public class SchemaTaskTests
    {
        /// <summary>
        /// Properties not passed on the command line expand to empty strings, so each run sets only
        /// the modes it names. Entry defaults to the services assembly in iso, and TOOL is replaced
        /// by the folder of Helpers.Tool.
        /// </summary>
        private const string Project = @"<Project xmlns='http://schemas.microsoft.com/developer/msbuild/2003' DefaultTargets='Schema'>
  <UsingTask TaskName='Telerik.OpenAccess.Tools.OpenAccessSchemaTool' AssemblyFile='TOOL/VSchema.exe' />
  <PropertyGroup><Entry Condition=""'$(Entry)' == ''"">iso/Telerik.SalesDashboard.Services.dll</Entry></PropertyGroup>
  <Target Name='Schema'>
    <OpenAccessSchemaTool Assembly='$(Entry)' ProjectReferences='ref.proj' References='Telerik.SalesDashboard.DAL' FWPath='lib' Config='app.config' ConnectionId='Sales'
        DataDirectory='$(MSBuildProjectDirectory)/data' Create='$(Create)' Migrate='$(Migrate)' DatabaseCreate='$(DbCreate)'
        ExecuteSql='$(Exec)' DumpSchema='$(Dump)' Direct='true' Output='$(Out)' OutputDir='$(MSBuildProjectDirectory)'
        CheckExtraColumn='true' ScriptName='$(Script)' Help='$(Help)'>
      <Output TaskParameter='ScriptName' PropertyName='Made' />
      <Output TaskParameter='DatabaseURL' PropertyName='Url' />
      <Output TaskParameter='CheckExistence' PropertyName='Existed' />
    </OpenAccessSchemaTool>
    <Message Importance='high' Text='Made=$(Made) Url=$(Url) Existed=$(Existed)' />
  </Target>
</Project>";

        /// <summary>
        /// A target's Outputs are what building it returns, so resolving ref.proj yields the one
        /// path BIN/System.Linq.Dynamic.Core.dll, with BIN replaced by Helpers.Bin.
        /// </summary>
        private const string Reference = @"<Project xmlns='http://schemas.microsoft.com/developer/msbuild/2003' DefaultTargets='Build'>
  <Target Name='Build' Outputs='@(Built)'>
    <ItemGroup><Built Include='BIN/System.Linq.Dynamic.Core.dll' /></ItemGroup>
  </Target>
</Project>";

        private static string Setup()
        {
            string dir = Helpers.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "data"));
            Directory.CreateDirectory(Path.Combine(dir, "iso"));
            Directory.CreateDirectory(Path.Combine(dir, "lib"));
            // The DAL assembly goes only into lib, the folder the project passes as FWPath, while
            // the entry assembly sits alone in iso.
            File.Copy(Path.Combine(Helpers.Bin, "Telerik.SalesDashboard.DAL.dll"), Path.Combine(dir, "lib", "Telerik.SalesDashboard.DAL.dll"));
            File.Copy(Path.Combine(Helpers.Bin, "Telerik.SalesDashboard.Services.dll"), Path.Combine(dir, "iso", "Telerik.SalesDashboard.Services.dll"));
            File.WriteAllText(Path.Combine(dir, "schema.proj"), Project.Replace("TOOL", Helpers.Tool));
            File.WriteAllText(Path.Combine(dir, "ref.proj"), Reference.Replace("BIN", Helpers.Bin));
            // |DataDirectory| in this connection string pairs with the task's DataDirectory,
            // dir/data, which is where the test expects sales.db.
            File.WriteAllText(Path.Combine(dir, "app.config"), "<configuration><connectionStrings><add name='Sales' connectionString='Data Source=|DataDirectory|/sales.db' /></connectionStrings></configuration>");
            return dir;
        }

        private static int XBuild(string dir, out string output, params string[] properties)
        {
            // Without Mono's path mapping, as the task runs in a plain build.
            var args = new System.Collections.Generic.List<string> { "-u", "MONO_IOMAP", "xbuild", "/nologo", "/v:n", "schema.proj" };
            // Each entry such as Create=true becomes /p:Create=true.
            foreach (string p in properties) args.Add("/p:" + p);
            return Helpers.Run(dir, "env", out output, args.ToArray());
        }

        [Fact]
        public void TaskRunsEveryModeInAChildDomain()
        {
            string dir = Setup(), output, db = Path.Combine(dir, "data", "sales.db");
            // The first DbCreate finds no database and reports Existed=False. The second finds it
            // and makes no script, so Made is empty, and it returns the connection string
            // unexpanded as Url.
            Assert.True(XBuild(dir, out output, "DbCreate=true") == 0, output);
            Assert.Contains("Existed=False", output);
            Assert.True(File.Exists(db));
            XBuild(dir, out output, "DbCreate=true");
            Assert.Contains("Made= Url=Data Source=|DataDirectory|/sales.db Existed=True", output);

            // Out is relative, so the script lands in OutputDir, the project folder; the output
            // must also show that the script was executed.
            Assert.True(XBuild(dir, out output, "Create=true", "Out=create.sql") == 0, output);
            Assert.Contains("Made=" + Path.Combine(dir, "create.sql"), output);
            Assert.Contains("SQL script file generated containing database schema migration statements", output);
            Assert.Contains("SQL script executed on the database.", output);

            // The script adds an Extra column that no class maps and renames Description away, so
            // Migrate must warn about Extra, and its script must add Description back.
            File.WriteAllText(Path.Combine(dir, "add.sql"), "ALTER TABLE CategoryDto ADD COLUMN Extra INT; ALTER TABLE CategoryDto RENAME COLUMN Description TO Old;");
            Assert.True(XBuild(dir, out output, "Exec=true", "Script=add.sql") == 0, output);
            Assert.True(XBuild(dir, out output, "Migrate=true", "Out=migrate.sql") == 0, output);
            Assert.Contains("Column CategoryDto.Extra is not mapped by class Telerik.SalesDashboard.Services.Dto.CategoryDto", output);
            Assert.Contains("ALTER TABLE [CategoryDto] ADD COLUMN [Description] VARCHAR;", File.ReadAllText(Path.Combine(dir, "migrate.sql")));

            // Dump writes the schema of the database as it now is, which includes the Extra
            // column.
            Assert.True(XBuild(dir, out output, "Dump=true", "Out=dump.sql") == 0, output);
            Assert.Contains("Extra INT", File.ReadAllText(Path.Combine(dir, "dump.sql")));
        }

        [Fact]
        public void TaskErrorChecksAndHelp()
        {
            string dir = Setup(), output;
            // Each bad combination must make the build exit with 1 and print the task's error.
            Assert.Equal(1, XBuild(dir, out output, "Create=true", "Migrate=true"));
            Assert.Contains("Must specify either Create=true or Migrate=true.", output);
            Assert.Equal(1, XBuild(dir, out output, "Exec=true", "Script=missing.sql"));
            Assert.Contains("Must specify ScriptName=<filename> with the name of an existing sql script file.", output);
            // %3B is an escaped semicolon: unescaped, it would split the /p: value, but escaped it
            // lets Entry reach the task as a.dll;b.dll, two assemblies.
            Assert.Equal(1, XBuild(dir, out output, "Create=true", "Entry=a.dll%3Bb.dll"));
            Assert.Contains("Must specify exactly one (entry) assembly.", output);
            // Only the help text is checked, not the exit code; it must describe CheckExistence as
            // both input and output.
            XBuild(dir, out output, "Help=true", "Create=true");
            Assert.Contains("CheckExistence=boolean (input/output)", output);
        }
    }
}
