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
            var shipHart = new Dictionary<string, List<string>>();
            string[] files = Directory.GetFiles("unpacked","*.xml");
            foreach (var file in files) {
                var Essence = XDocument.Load(file);
                var iCount = new List<string>();

                // First() throws if a file has no Hull element, and the same applies to ShipType.
                var Hull = Essence.Descendants("Hull").First().Value;
                iCount.Add(Hull);
                var ShipType = Essence.Descendants("ShipType").First().Value;
                iCount.Add(ShipType);

                foreach (var item in Essence.Descendants("UID")) {
                    var commaSeparetedID = item.Value;
                    // Only the text before the first underscore is kept, so "Laser_3" and
                    // "Laser_7" both become the "Laser" component and count once.
                    commaSeparetedID = commaSeparetedID.Split('_')[0];
                    if (!iCount.Contains(commaSeparetedID))
                        iCount.Add(commaSeparetedID);
                    header.Add(commaSeparetedID);
                }
                var shipType = Path.GetFileNameWithoutExtension(file);
                iCount.Add(Environment.NewLine + "");

                shipHart.Add(shipType, iCount);
            }
            var stringbuilder = "";
            stringbuilder += "ship,Hull,Class";
            foreach (var value in header) {
                stringbuilder += "," + value;
            }
            File.WriteAllText("ships.csv",stringbuilder);

            foreach (var row in shipHart) {
                // Each row starts with a newline because the header line is written without one.
                var oCount = Environment.NewLine.ToString();
                oCount += row.Key;
                int i = 0;
                foreach (var col in row.Value) {
                    if (i < 2 ) {
                        oCount += "," + col;
                        i++;
                    } else {
                        break;
                    }
                }

                // There is one cell per header column. The cell holds the component name when the
                // design uses it and is empty otherwise.
                foreach (var name in header) {
                    oCount += "," ;
                    foreach (var item in row.Value) {
                        if (name == item)
                        oCount += item ;
                    }
                }
                File.AppendAllText("ships.csv", oCount);
                Console.WriteLine("file written to ships.csv");
            }
        }

    }

}
