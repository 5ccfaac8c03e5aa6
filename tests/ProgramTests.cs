/*
 * Runs the console program end to end against a temporary folder holding an "unpacked" subfolder
 * with three ship design XML files and one text file, then checks the ships.csv it writes. The
 * expected output is one row per XML design, keyed by file name without extension, followed by
 * hull, class and one column per component type. Component UIDs such as "Armor_2" are expected to
 * reduce to "Armor". The text file is expected to produce no row.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace ConsoleApplication1.Tests {
    public class ProgramTests {
        [Fact]
        public void WritesOneRowPerDesignWithItsComponents() {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var unpacked = Directory.CreateDirectory(Path.Combine(dir, "unpacked")).FullName;
            File.WriteAllText(Path.Combine(unpacked, "Scout.xml"),
                "<Ship><Hull>Small</Hull><ShipType>Scout</ShipType><UID>Engine_1</UID><UID>Armor_2</UID></Ship>");
            File.WriteAllText(Path.Combine(unpacked, "Mk.II Frigate.xml"),
                "<Ship><Hull>Fighter/Hull01</Hull><ShipType>Frigate</ShipType>" +
                "<UID>Laser_3</UID><UID>Laser_7</UID><UID>Armor_1</UID></Ship>");
            File.WriteAllText(Path.Combine(unpacked, "Mk.III Frigate.xml"),
                "<Ship><Hull>Medium</Hull><ShipType>Frigate</ShipType><UID>Engine_1</UID></Ship>");
            File.WriteAllText(Path.Combine(unpacked, "notes.txt"), "not a design");

            var cwd = Directory.GetCurrentDirectory();
            // The program is run with relative paths, so the working directory must be the temp
            // folder; it is process-wide, hence the restore in finally.
            Directory.SetCurrentDirectory(dir);
            try {
                Assembly.Load("ConsoleApplication1").EntryPoint.Invoke(null, new object[] { new string[0] });
            } finally {
                Directory.SetCurrentDirectory(cwd);
            }

            // The component columns follow the order the files were read in, so compare by column name.
            var lines = File.ReadAllLines(Path.Combine(dir, "ships.csv"));
            var header = lines[0].Split(',');
            Assert.Equal(new[] { "ship", "Hull", "Class" }, header.Take(3));
            Assert.Equal(new[] { "Armor", "Engine", "Laser" }, header.Skip(3).OrderBy(c => c));
            var columns = new[] { "ship", "Hull", "Class", "Armor", "Engine", "Laser" };
            var rows = lines.Skip(1)
                .Select(line => line.Split(','))
                .Select(cells => string.Join(",", columns.Select(c => cells[Array.IndexOf(header, c)])))
                .OrderBy(row => row);
            // Mk.II Frigate lists Laser_3 and Laser_7 but expects a single Laser cell.
            Assert.Equal(new[] {
                "Mk.II Frigate,Fighter/Hull01,Frigate,Armor,,Laser",
                "Mk.III Frigate,Medium,Frigate,,Engine,",
                "Scout,Small,Scout,Armor,Engine,"
            }, rows);
            Directory.Delete(dir, true);
        }
    }
}
