// Stand-in for the game's Parse server: an in-memory store kept for the whole run. SaveAsync
// stores a copy of an object's fields in its class under an ObjectId; FindAsync evaluates the
// query's conditions, order and limit over the stored rows. Offline, requests fail.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
    public class ParseException : Exception
    {
        public enum ErrorCode
        {
            ConnectionFailed = 100
        }

        public ErrorCode Code { get; private set; }

        public ParseException(ErrorCode code, string message) : base(message)
        {
            Code = code;
        }
    }

    public class ParseClient
    {
        public struct Configuration
        {
            public string ApplicationId { get; set; }
            public string WindowsKey { get; set; }
            public string Server { get; set; }
        }

        /// <summary>
        /// The store is in memory, so there is no server to point at.
        /// </summary>
        public static void Initialize(Configuration configuration)
        {
        }
    }

    public class ParseInitializeBehaviour : MonoBehaviour
    {
        public string applicationID;
        public string dotnetKey;
    }

    /// <summary>
    /// The store: each class's rows by ObjectId.
    /// </summary>
    public static class ParseStore
    {
        internal static Dictionary<string, Dictionary<string, Dictionary<string, object>>> classes = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
        internal static Dictionary<string, string> facebookUsers = new Dictionary<string, string>();
        private static int lastId;

        public static IEnumerable<ParseObject> Rows(string className)
        {
            return Table(className).Keys.Select(id => Load(className, id)).ToList();
        }

        public static void Clear()
        {
            classes.Clear();
            facebookUsers.Clear();
            ParseUser.CurrentUser = null;
        }

        internal static Dictionary<string, Dictionary<string, object>> Table(string className)
        {
            Dictionary<string, Dictionary<string, object>> table;
            if (!classes.TryGetValue(className, out table))
            {
                classes[className] = table = new Dictionary<string, Dictionary<string, object>>();
            }
            return table;
        }

        internal static string NewId()
        {
            lastId++;
            // Ids run obj0000001, obj0000002 and so on, whereas Parse gives random ten-character
            // alphanumeric ids.
            return "obj" + lastId.ToString("0000000");
        }

        internal static ParseObject Load(string className, string objectId)
        {
            Dictionary<string, object> row;
            if (!Table(className).TryGetValue(objectId, out row))
            {
                return null;
            }
            ParseObject obj = className == "_User" ? new ParseUser() : new ParseObject(className);
            obj.ObjectId = objectId;
            foreach (KeyValuePair<string, object> pair in row)
            {
                Pointer pointer = pair.Value as Pointer;
                obj.fields[pair.Key] = pointer != null ? Load(pointer.className, pointer.objectId) : pair.Value;
            }
            return obj;
        }

        internal static bool Offline
        {
            get { return Application.internetReachability == NetworkReachability.NotReachable; }
        }

        internal static Task<T> Failed<T>()
        {
            return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ConnectionFailed, "The network is unreachable."));
        }
    }

    internal class Pointer
    {
        public string className;
        public string objectId;
    }

    public class ParseObject
    {
        internal Dictionary<string, object> fields = new Dictionary<string, object>();
        private HashSet<string> dirty = new HashSet<string>();

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }
        public string ObjectId { get; internal set; }

        public object this[string key]
        {
            get { return fields[key]; }
            set
            {
                fields[key] = value;
                dirty.Add(key);
            }
        }

        public bool IsKeyDirty(string key)
        {
            return dirty.Contains(key);
        }

        public bool ContainsKey(string key)
        {
            return fields.ContainsKey(key);
        }

        public T Get<T>(string key)
        {
            object value = fields[key];
            if (value == null || value is T)
            {
                return (T)value;
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public override string ToString()
        {
            return ClassName + " " + ObjectId + " {" + string.Join(", ", fields.Select(f => f.Key + "=" + Show(f.Value))) + "}";
        }

        private static string Show(object value)
        {
            ParseObject pointed = value as ParseObject;
            if (pointed != null)
            {
                return pointed.ClassName + " " + pointed.ObjectId;
            }
            IEnumerable items = value is string ? null : value as IEnumerable;
            return items == null ? "" + value : "{" + string.Join(", ", items.Cast<object>()) + "}";
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }

        public Task SaveAsync()
        {
            if (ParseStore.Offline)
            {
                return ParseStore.Failed<bool>();
            }
            // As Parse does, a saved object sends only the keys changed since it was fetched.
            Dictionary<string, object> row;
            if (ObjectId == null || !ParseStore.Table(ClassName).TryGetValue(ObjectId, out row))
            {
                ObjectId = ObjectId ?? ParseStore.NewId();
                row = ParseStore.Table(ClassName)[ObjectId] = new Dictionary<string, object>();
                dirty.UnionWith(fields.Keys);
            }
            foreach (string key in dirty)
            {
                row[key] = Stored(fields[key]);
            }
            dirty.Clear();
            return Task.FromResult(true);
        }

        private static object Stored(object value)
        {
            ParseObject pointed = value as ParseObject;
            if (pointed != null)
            {
                // A pointed object that was never saved is stored here with a null ObjectId,
                // whereas Parse saves unsaved child objects before the parent.
                return new Pointer { className = pointed.ClassName, objectId = pointed.ObjectId };
            }
            if (value is IDictionary<string, object>)
            {
                return new Dictionary<string, object>((IDictionary<string, object>)value);
            }
            if (value is IDictionary<string, string>)
            {
                return new Dictionary<string, string>((IDictionary<string, string>)value);
            }
            return value;
        }
    }

    public class ParseUser : ParseObject
    {
        public ParseUser() : base("_User")
        {
        }

        public static ParseUser CurrentUser { get; internal set; }

        public bool IsAuthenticated
        {
            get { return CurrentUser != null && CurrentUser.ObjectId == ObjectId; }
        }

        public static Task LogOutAsync()
        {
            CurrentUser = null;
            return Task.FromResult(true);
        }
    }

    public static class ParseFacebookUtils
    {
        /// <summary>
        /// Finds the user linked to the Facebook id, or makes one, and logs it in.
        /// </summary>
        public static Task<ParseUser> LogInAsync(string facebookId, string accessToken, DateTime expiration)
        {
            // The access token and expiration are ignored and authData keeps only the id, whereas
            // a Parse server checks the token with Facebook and stores it with the link.
            if (ParseStore.Offline)
            {
                return ParseStore.Failed<ParseUser>();
            }
            string objectId;
            if (!ParseStore.facebookUsers.TryGetValue(facebookId, out objectId))
            {
                ParseUser made = new ParseUser();
                made["authData"] = new Dictionary<string, object> { { "facebook", new Dictionary<string, object> { { "id", facebookId } } } };
                made.SaveAsync();
                objectId = ParseStore.facebookUsers[facebookId] = made.ObjectId;
            }
            ParseUser.CurrentUser = (ParseUser)ParseStore.Load("_User", objectId);
            return Task.FromResult(ParseUser.CurrentUser);
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string className;
        private readonly List<Func<ParseObject, bool>> conditions = new List<Func<ParseObject, bool>>();
        private string orderKey;
        private bool descending;
        /// <summary>
        /// -1 means no limit, unlike Parse, which returns at most 100 rows when a query sets none.
        /// </summary>
        private int limit = -1;

        public ParseQuery(string className)
        {
            this.className = className;
        }

        private ParseQuery<T> With(Action<ParseQuery<T>> change)
        {
            ParseQuery<T> query = new ParseQuery<T>(className);
            query.conditions.AddRange(conditions);
            query.orderKey = orderKey;
            query.descending = descending;
            query.limit = limit;
            change(query);
            return query;
        }

        /// <summary>
        /// A ParseObject value matches the object with the same ObjectId.
        /// </summary>
        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            // A stored list is compared as a whole, whereas Parse's equality constraint on an
            // array key also matches when the array contains the value.
            return With(q => q.conditions.Add(row => row.ContainsKey(key) && Same(row[key], value)));
        }

        public ParseQuery<T> WhereMatches(string key, string regex)
        {
            return WhereMatches(key, regex, "");
        }

        public ParseQuery<T> WhereMatches(string key, string regex, string modifiers)
        {
            // Only the i modifier is honoured here, whereas Parse also accepts others such as m
            // for multiline matching.
            RegexOptions options = modifiers.Contains("i") ? RegexOptions.IgnoreCase : RegexOptions.None;
            return With(q => q.conditions.Add(row => row.ContainsKey(key) && row[key] is string && Regex.IsMatch((string)row[key], regex, options)));
        }

        public ParseQuery<T> OrderBy(string key)
        {
            return With(q => { q.orderKey = key; q.descending = false; });
        }

        public ParseQuery<T> OrderByDescending(string key)
        {
            return With(q => { q.orderKey = key; q.descending = true; });
        }

        public ParseQuery<T> Limit(int count)
        {
            return With(q => q.limit = count);
        }

        /// <summary>
        /// Pointers are always fetched whole here, so Include has nothing to do.
        /// </summary>
        public ParseQuery<T> Include(string key)
        {
            return this;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            if (ParseStore.Offline)
            {
                return ParseStore.Failed<IEnumerable<T>>();
            }
            IEnumerable<ParseObject> rows = ParseStore.Rows(className).Where(row => conditions.All(c => c(row)));
            if (orderKey != null)
            {
                Func<ParseObject, object> key = row => row.ContainsKey(orderKey) ? row[orderKey] : null;
                rows = descending ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default);
            }
            if (limit >= 0)
            {
                rows = rows.Take(limit);
            }
            return Task.FromResult<IEnumerable<T>>(rows.Cast<T>().ToList());
        }

        private static bool Same(object stored, object value)
        {
            ParseObject a = stored as ParseObject;
            ParseObject b = value as ParseObject;
            if (a != null || b != null)
            {
                return a != null && b != null && a.ObjectId == b.ObjectId;
            }
            return Equals(stored, value) || (stored != null && value != null && stored.ToString() == value.ToString() && stored.GetType() == value.GetType());
        }
    }
}
