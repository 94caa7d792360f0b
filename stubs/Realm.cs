// Stand-in for Realm (namespace Realms, not served here): one store per process, shared by every
// Realm instance and kept as JSON in a file under ALSAVEX_DATA, so data stays between starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Stubs;

namespace Realms
{
    public class RealmObject { }

    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    public class RealmConfigurationBase
    {
        public ulong SchemaVersion { get; set; }
    }

    public class RealmConfiguration : RealmConfigurationBase
    {
        public static RealmConfiguration DefaultConfiguration { get; } = new RealmConfiguration();
    }

    public class Transaction : IDisposable
    {
        public void Commit() { Realm.SaveChanges(); }
        /// <summary>
        /// Dispose without Commit keeps the changes here; Realm rolls them back.
        /// </summary>
        public void Dispose() { }
    }

    public class Realm
    {
        static readonly JsonSerializerSettings json = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };
        static List<RealmObject> store;
        static bool changed;

        static string FilePath { get { return Path.Combine(Phone.DataFolder, "default.realm.json"); } }

        static List<RealmObject> Store
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<List<RealmObject>>(File.ReadAllText(FilePath), json) : new List<RealmObject>();
                return store;
            }
        }

        static void Save()
        {
            lock (Store) File.WriteAllText(FilePath, JsonConvert.SerializeObject(Store, json));
            changed = false;
        }

        /// <summary>Saves the store if objects were added or removed since it was last saved.</summary>
        internal static void SaveChanges()
        {
            if (changed) Save();
        }

        public static Realm GetInstance() { return new Realm(); }

        public IQueryable<T> All<T>() where T : RealmObject
        {
            // Returns a copied snapshot; Realm's query results are live and follow later writes.
            lock (Store) return Store.OfType<T>().ToList().AsQueryable();
        }

        public IQueryable<RealmObject> All(string className)
        {
            lock (Store) return Store.Where(o => o.GetType().Name == className).ToList().AsQueryable();
        }

        /// <summary>
        /// Works outside a write transaction and ignores update here; Realm throws outside one and,
        /// with update set, replaces the object by primary key.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            lock (Store) Store.Add(obj);
            changed = true;
            return obj;
        }

        public void Remove(RealmObject obj) { lock (Store) changed |= Store.Remove(obj); }
        public void RemoveAll<T>() where T : RealmObject { lock (Store) changed |= Store.RemoveAll(o => o is T) > 0; }

        public Transaction BeginWrite() { return new Transaction(); }

        public void Write(Action action)
        {
            action();
            Save();
        }
    }
}
