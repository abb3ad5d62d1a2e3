/*
 * Runs the schema tool through Helpers.VSchema against database files in fresh temp directories,
 * and checks its exit codes, console text, written scripts and the resulting tables. The tool
 * reads the two small classes from the test assembly and maps them to tables. Each test feeds the
 * tool tables or scripts prepared by hand, then checks what it changed. In these tests 0 means
 * success. Argument errors and -checkExtraColumns findings give 1. A type mismatch or an
 * unresolved assembly reference gives 2.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>Input class of the schema tool tests: keyed by WidgetID.</summary>
    public class Widget
    {
        /// <summary>
        /// An int key, so the tool expects INT; the last migrate step stores it as VARCHAR to
        /// provoke the type mismatch.
        /// </summary>
        public int WidgetID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Left out of the hand-made Widget table so migration has a column to add; COUNT(Price)
        /// only succeeds once that column exists.
        /// </summary>
        public decimal? Price { get; set; }
    }

    /// <summary>Input class keyed by all its *ID properties (WidgetID + PartID).</summary>
    public class WidgetPart
    {
        public int WidgetID { get; set; }
        public int PartID { get; set; }
        /// <summary>
        /// A short maps to SMALLINT NOT NULL; when migration adds it to a table that already holds
        /// a row, that row gets 0.
        /// </summary>
        public short Count { get; set; }
    }

    public class SchemaToolTests
    {
        /// <summary>
        /// The test assembly itself, so the tool finds Widget and WidgetPart in it.
        /// </summary>
        private static readonly string Input = Path.Combine(Helpers.Bin, "Tests.dll");

        [Fact]
        public void CreateWritesTheScriptAndMakesTheTablesWithDirect()
        {
            string dir = Helpers.TempDir(), db = Path.Combine(dir, "db.sqlite"), output;
            // -dropTables and -comments produce the DROP and "-- Table" lines asserted below, and
            // -out is written under -outputDir.
            int code = Helpers.VSchema(dir, out output, "-create", "-direct", "-dropTables", "-comments", "-url:Data Source=" + db, "-assembly:" + Input, "-out:schema.sql", "-outputDir:" + dir);
            Assert.True(code == 0, output);
            string script = File.ReadAllText(Path.Combine(dir, "schema.sql"));
            Assert.Contains("DROP TABLE IF EXISTS [Widget]", script);
            Assert.Contains("-- Table [WidgetPart] for class Tests.WidgetPart", script);
            Assert.Contains("PRIMARY KEY ([WidgetID], [PartID])", script);
            Assert.Contains("[Count] SMALLINT NOT NULL", script);
            // Two rows prove that -direct executed the script as well as writing it.
            Assert.Equal(2L, Helpers.Scalar(db, "SELECT COUNT(*) FROM sqlite_master WHERE name IN ('Widget', 'WidgetPart')"));
        }

        [Fact]
        public void MigrateAddsMissingColumnsAndTurnsProblemsIntoExitCodes()
        {
            string dir = Helpers.TempDir(), db = Path.Combine(dir, "db.sqlite"), output;
            Helpers.Execute(db, "CREATE TABLE Widget (WidgetID INT NOT NULL PRIMARY KEY, Name VARCHAR, Extra INT)");
            // Widget has Extra, which the class lacks, and lacks Price; WidgetPart does not exist
            // yet.
            int code = Helpers.VSchema(dir, out output, "-migrate", "-direct", "-checkExtraColumns", "-url:Data Source=" + db, "-assembly:" + Input);
            // Exit code 1 reports the unmapped column, yet the next asserts show that Price and
            // WidgetPart were still created.
            Assert.True(code == 1, output);
            Assert.Contains("Column Widget.Extra is not mapped", output);
            Assert.Equal(0L, Helpers.Scalar(db, "SELECT COUNT(Price) FROM Widget"));
            Assert.Equal(1L, Helpers.Scalar(db, "SELECT COUNT(*) FROM sqlite_master WHERE name = 'WidgetPart'"));

            // WidgetPart again, now without Count and holding one row, so the NOT NULL column must
            // be added to existing data.
            Helpers.Execute(db, "DROP TABLE WidgetPart; CREATE TABLE WidgetPart (WidgetID INT NOT NULL, PartID INT NOT NULL, PRIMARY KEY (WidgetID, PartID)); INSERT INTO WidgetPart VALUES (1, 2)");
            Assert.Equal(0, Helpers.VSchema(dir, out output, "-migrate", "-direct", "-url:Data Source=" + db, "-assembly:" + Input));
            Assert.Equal(1L, Helpers.Scalar(db, "SELECT COUNT(*) FROM WidgetPart WHERE Count = 0"));
            // With every row filled in, the null check finds nothing and returns 0.
            Assert.True(Helpers.VSchema(dir, out output, "-migrate", "-checkNulls", "-url:Data Source=" + db, "-assembly:" + Input) == 0, output);

            Helpers.Execute(db, "DROP TABLE Widget; CREATE TABLE Widget (WidgetID VARCHAR PRIMARY KEY, Name VARCHAR, Price DECIMAL, Extra INT)");
            // The VARCHAR key together with Extra gives 2, not the 1 seen above.
            code = Helpers.VSchema(dir, out output, "-migrate", "-checkType", "-checkExtraColumns", "-url:Data Source=" + db, "-assembly:" + Input);
            Assert.True(code == 2, output);
            Assert.Contains("Column Widget.WidgetID has type VARCHAR, the class needs INT", output);
        }

        [Fact]
        public void DatabaseCreateExecuteSqlAndDumpSchemaWork()
        {
            string dir = Helpers.TempDir(), db = Path.Combine(dir, "db.sqlite"), url = "-url:Data Source=" + db, output;
            // -checkOnly creates no file, as the next assert shows.
            Assert.Equal(0, Helpers.VSchema(dir, out output, "-databaseCreate", "-checkOnly", url, "-assembly:" + Input));
            Assert.False(File.Exists(db));
            Assert.Equal(0, Helpers.VSchema(dir, out output, "-databaseCreate", url, "-assembly:" + Input));
            Assert.True(File.Exists(db), output);

            // The trigger body holds a semicolon inside BEGIN ... END; exit code 0 and the sum of
            // 7 show that the whole script ran.
            File.WriteAllText(Path.Combine(dir, "s.sql"), "CREATE TABLE T1 (A INT);\nCREATE TRIGGER A1 AFTER INSERT ON T1 BEGIN SELECT 1; END;\nINSERT INTO T1 VALUES (7);\n");
            Assert.Equal(0, Helpers.VSchema(dir, out output, "-executeSql", "-sqlScriptFile:s.sql", url, "-assembly:" + Input));
            Assert.Equal(7L, Helpers.Scalar(db, "SELECT SUM(A) FROM T1"));

            Assert.Equal(0, Helpers.VSchema(dir, out output, "-dumpSchema", "-file:dump.sql", url));
            Assert.Contains("CREATE TABLE T1 (A INT);", File.ReadAllText(Path.Combine(dir, "dump.sql")));
            // Replays the dump into a new database file, so the dump must itself be a runnable
            // script.
            Assert.True(Helpers.VSchema(dir, out output, "-executeSql", "-sqlScriptFile:dump.sql", "-url:Data Source=" + Path.Combine(dir, "replay.sqlite"), "-assembly:" + Input) == 0, output);
        }

        [Fact]
        public void HelpArgumentErrorsAndMissingReferences()
        {
            string dir = Helpers.TempDir(), url = "-url:Data Source=" + Path.Combine(dir, "db.sqlite"), output;
            Assert.Equal(0, Helpers.VSchema(dir, out output, "-help"));
            // Help exits 0 and lists the options with their argument forms.
            Assert.Contains("-sqlScriptFile:<filename>", output);

            // Argument errors give 1 and print the usage text after the error.
            Assert.Equal(1, Helpers.VSchema(dir, out output, "-create", "-migrate", url, "-assembly:" + Input));
            Assert.Contains("Error: Please specify either '-create' or '-migrate'", output);
            Assert.Contains("Usage: VSchema", output);
            Assert.Equal(1, Helpers.VSchema(dir, out output, "-create", "-assembly:" + Input));
            Assert.Contains("Error: Please specify database connection URL", output);
            Assert.Equal(1, Helpers.VSchema(dir, out output, "-create", "-nonsense", url));
            Assert.Contains("Unknown option '-nonsense'", output);

            // Copied alone into the work directory, away from the assemblies it depends on, so
            // loading it fails with 2 until they are passed with -reference.
            File.Copy(Path.Combine(Helpers.Bin, "Telerik.SalesDashboard.Services.dll"), Path.Combine(dir, "Services.dll"));
            Assert.True(Helpers.VSchema(dir, out output, "-create", url, "-assembly:Services.dll") == 2, output);
            Assert.Contains("are passed with '-reference'", output);
            // With both dependencies referenced by full path, the same run succeeds.
            Assert.Equal(0, Helpers.VSchema(dir, out output, "-create", url, "-assembly:Services.dll",
                "-reference:" + Path.Combine(Helpers.Bin, "Telerik.SalesDashboard.DAL.dll"), "-reference:" + Path.Combine(Helpers.Bin, "System.Linq.Dynamic.Core.dll")));
        }
    }
}
