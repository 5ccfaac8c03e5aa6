/*
 * Reads every XML file in the unpacked folder and writes ships.csv, one row per file. Each row
 * holds the file name, its Hull and ShipType values, then one column per distinct UID prefix seen
 * across all files. A column holds the prefix when that file used it and is blank otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ConsoleApplication1 {
    class Program {
        static void Main(string[] args) {
            Console.WriteLine("Trying Upacked subFolder ");
            var header = new HashSet<string>();
            var ships = new Dictionary<string, List<string>>();
            string[] files = Directory.GetFiles("unpacked","*.xml");
            foreach (var file in files) {
                var design = XDocument.Load(file);
                var cells = new List<string>();

                // First throws if a file has no Hull element, which stops the whole run.
                var Hull = design.Descendants("Hull").First().Value;
                cells.Add(Hull);
                var ShipType = design.Descendants("ShipType").First().Value;
                cells.Add(ShipType);

                foreach (var item in design.Descendants("UID")) {
                    var component = item.Value;
                    // Keeps the text before the first underscore, so "Laser_Mk2" becomes "Laser";
                    // a UID with no underscore stays whole.
                    component = component.Split('_')[0];
                    if (!cells.Contains(component))
                        cells.Add(component);
                    header.Add(component);
                }
                var shipName = Path.GetFileNameWithoutExtension(file);
                cells.Add(Environment.NewLine + "");

                ships.Add(shipName, cells);
            }
            var headerLine = "";
            headerLine += "ship,Hull,Class";
            foreach (var value in header) {
                headerLine += "," + value;
            }
            // Overwrites any earlier ships.csv; rows are then appended after this header.
            File.WriteAllText("ships.csv",headerLine);

            foreach (var row in ships) {
                // Each row starts with a newline, since the header line is written without one.
                var line = Environment.NewLine.ToString();
                line += row.Key;
                int i = 0;
                foreach (var col in row.Value) {
                    if (i < 2 ) {
                        line += "," + col;
                        i++;
                    } else {
                        break;
                    }
                }

                // Walks the same set that built the header, so the cells line up under the header
                // names.
                foreach (var name in header) {
                    line += "," ;
                    foreach (var item in row.Value) {
                        if (name == item)
                        line += item ;
                    }
                }
                File.AppendAllText("ships.csv", line);
                Console.WriteLine("file written to ships.csv");
            }
        }

    }

}
