// Stand-in for the game's servers: the master tables, read from masters/<table_name>.json into the 005 models (and the platform's news, help and ticker into the 006 models).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Newtonsoft.Json;

namespace GameServerStub
{
    public class Masters
    {
        private static readonly Dictionary<string, Type> Models = typeof(KaijuMaster).Assembly.GetTypes()
            .Where(t => t.Namespace != null && (t.Namespace.StartsWith("Ixvorio.GProject.Client.Models") || t.Namespace.StartsWith("Ixvorio.OnlineGameBase")))
            .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

        /// <summary>Rows of each table by its name; tests may replace them.</summary>
        public readonly Dictionary<string, Array> Tables = new Dictionary<string, Array>();

        public Masters(string dir)
        {
            foreach (var file in Directory.GetFiles(dir, "*.json"))
            {
                var name = Path.GetFileNameWithoutExtension(file);
                Tables[name] = (Array)JsonConvert.DeserializeObject(File.ReadAllText(file), RowType(name).MakeArrayType());
            }
        }

        /// <summary>kaiju_master → KaijuMaster, download_list_2_master → DownloadList2Master.</summary>
        public static Type RowType(string table)
        {
            var name = string.Concat(table.Split('_').Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1)));
            return Models.TryGetValue(name, out var type) ? type : throw new ApiException("No model for table " + table + ".");
        }

        public T[] Get<T>(string table) => Tables.TryGetValue(table, out var rows) ? (T[])rows : new T[0];

        /// <summary>The table's rows as protobuf, written by the game's own serializer as the client reads them.</summary>
        public byte[] Proto(string table)
        {
            if (table == null || !Tables.TryGetValue(table, out var rows)) throw new ApiException("Unknown table " + table + ".");
            using (var stream = new MemoryStream())
            {
                new GodzillaClientSerializer().Serialize(stream, rows);
                return stream.ToArray();
            }
        }
    }
}
