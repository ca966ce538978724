// Stand-in of the Lanvolia server: the in-memory data, starting from the data file it ships (LanvoliaServerData.json).
// Items are the contracts' own DTOs in one table per DTO type, found by their Id; what a client saves is kept and returned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanvoliaServer
{
    /// <summary>A user of the server: the user, the password, the auto-login token and what the server keeps for them.</summary>
    public class Account
    {
        public UserDto User { get; set; }
        public string Password { get; set; }
        public Guid? AutoLoginToken { get; set; }
        public bool IsGuest { get; set; }
        public bool PasswordIsExpired { get; set; }
        public ContactDataDto ContactData { get; set; }
        public List<GlobalPermissionFunctionEnum> GlobalPermissions { get; set; } = new List<GlobalPermissionFunctionEnum>();
        public List<int> FavoriteNodeIds { get; set; } = new List<int>();
        public List<UserAttributeDto> Attributes { get; set; } = new List<UserAttributeDto>();
        public int? OemId { get; set; }
        public bool WantsNewsletter { get; set; }
        public UserSettingDto Settings { get; set; }
        public byte[] LegacyUserData { get; set; }
        public DateTime? LastLogoutAt { get; set; }
        public DateTime LastSeenAt { get; set; }
    }

    /// <summary>A device on a device list (the DTOs carry no such link).</summary>
    public class DeviceListItem
    {
        public int? Id { get; set; }
        public int DeviceListId { get; set; }
        public int DeviceId { get; set; }
    }

    /// <summary>What a logbook entry belongs to: a device or a node (the entry's Id).</summary>
    public class LogbookLink
    {
        public int? Id { get; set; }
        public int? DeviceId { get; set; }
        public int? NodeId { get; set; }
    }

    /// <summary>A successor relation between two devices (DeviceSubstitutionDto shows it from one side).</summary>
    public class DeviceSubstitution
    {
        public int? Id { get; set; }
        public int PredecessorId { get; set; }
        public int SuccessorId { get; set; }
        public string Note { get; set; }
        public bool IsMechanical { get; set; }
        public bool IsElectrical { get; set; }
        public bool IsSoftwareInterface { get; set; }
        public bool IsUserInterface { get; set; }

        public DeviceSubstitutionDto As(DeviceDto device) => new DeviceSubstitutionDto { Id = Id, Device = device, IsMechanical = IsMechanical, IsElectrical = IsElectrical, IsSoftwareInterface = IsSoftwareInterface, IsUserInterface = IsUserInterface };

        public DeviceSubstitutionDto Update(DeviceSubstitutionDto dto)
        {
            IsMechanical = dto.IsMechanical;
            IsElectrical = dto.IsElectrical;
            IsSoftwareInterface = dto.IsSoftwareInterface;
            IsUserInterface = dto.IsUserInterface;
            return dto;
        }
    }

    /// <summary>A device that is part of a device group (a device with IsDeviceGroup).</summary>
    public class DeviceGroupItem
    {
        public int? Id { get; set; }
        public int GroupDeviceId { get; set; }
        public int DeviceId { get; set; }
        public int DeviceCount { get; set; }
    }

    /// <summary>Whose item an item is (node, manufacturer, parts-list and other documents, company data: their DTOs carry no owner); Owner names the kind.</summary>
    public class ItemOwner
    {
        public int? Id { get; set; }
        public string Owner { get; set; }
        public int OwnerId { get; set; }
    }

    /// <summary>A granted permission (global, on a manufacturer or manufacturer group, or on a node and what lies beneath) of a user or group.</summary>
    public class Permission
    {
        public int? Id { get; set; }
        public string Kind { get; set; }
        public int Function { get; set; }
        public int? TargetId { get; set; }
        public int SourceId { get; set; }
        public bool SourceIsGroup { get; set; }
        public DateTime DateCreated { get; set; }
        public string UserNameCreated { get; set; }
        public DateTime? ValidUntil { get; set; }
    }

    /// <summary>One save or delete of an item (a copy of it as it was then).</summary>
    public class Change
    {
        public DateTime At { get; set; }
        public string UserName { get; set; }
        public string State { get; set; }
        public Type Type { get; set; }
        public object Item { get; set; }

        public T As<T>() => Store.Copy<T>(Item);
    }

    public static class Store
    {
        public static readonly object Sync = new object();

        private static readonly Dictionary<Type, IList> Tables = new Dictionary<Type, IList>();
        private static readonly Dictionary<string, Type> DtoTypes = typeof(UserDto).Assembly.GetTypes().Concat(typeof(Store).Assembly.GetTypes())
            .Where(t => t.IsClass && !t.IsAbstract && t.Namespace != null && (t.Namespace.StartsWith("Lanvolia.WcfDto") || t.Namespace == "LanvoliaServer"))
            .GroupBy(t => t.Name)
            .ToDictionary(g => g.Key, g => g.OrderBy(t => t.Namespace.Length).First());

        private static int _lastId;
        private static long _lastChange;
        private static readonly Dictionary<object, long> Changes = new Dictionary<object, long>();

        public static List<Account> Accounts { get; private set; } = new List<Account>();

        /// <summary>Document and file contents by their data id (DocumentDataId, download token).</summary>
        public static Dictionary<Guid, byte[]> Contents { get; } = new Dictionary<Guid, byte[]>();

        /// <summary>The client files the update service hands out, by file name.</summary>
        public static Dictionary<string, byte[]> UpdateFiles { get; } = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Every save and delete since the start, oldest first: the history the node and universal approval services show.</summary>
        public static List<Change> Log { get; } = new List<Change>();

        /// <summary>Uploads in progress and committed, by their upload identifier.</summary>
        public static Dictionary<Guid, MemoryStream> Uploads { get; } = new Dictionary<Guid, MemoryStream>();

        public static void Load(string path)
        {
            var json = JObject.Parse(File.ReadAllText(path));
            Accounts = json["Accounts"].ToObject<List<Account>>();
            foreach (JProperty table in ((JObject)json["Tables"]).Properties())
            {
                Type type = DtoTypes[table.Name];
                foreach (JToken item in table.Value)
                {
                    Save(item.ToObject(type));
                }
            }

            foreach (Account account in Accounts)
            {
                Save(account.User);
            }

            foreach (JProperty content in ((JObject)json["Contents"] ?? new JObject()).Properties())
            {
                Contents[Guid.Parse(content.Name)] = Convert.FromBase64String((string)content.Value);
            }

            foreach (JProperty file in ((JObject)json["UpdateFiles"] ?? new JObject()).Properties())
            {
                UpdateFiles[file.Name] = Convert.FromBase64String((string)file.Value);
            }

            Log.Clear();
        }

        public static int NextId() => ++_lastId;

        public static IEnumerable<T> All<T>()
        {
            return Tables.Where(t => typeof(T).IsAssignableFrom(t.Key)).SelectMany(t => t.Value.Cast<T>()).ToList();
        }

        public static T Get<T>(int? id) where T : class
        {
            return All<T>().FirstOrDefault(x => IdOf(x) == id);
        }

        public static T Save<T>(T item)
        {
            if (item == null)
            {
                return item;
            }

            if (item is DocumentDto document && document.UploadIdentifier != null && Uploads.TryGetValue(document.UploadIdentifier.Value, out MemoryStream upload))
            {
                // A document saved with a committed upload gets that upload as its data.
                document.DocumentDataId = Guid.NewGuid();
                Contents[document.DocumentDataId.Value] = upload.ToArray();
                document.DocumentSize = (int)upload.Length;
                Uploads.Remove(document.UploadIdentifier.Value);
                document.UploadIdentifier = null;
            }

            Type type = item.GetType();
            if (!Tables.TryGetValue(type, out IList table))
            {
                Tables[type] = table = new List<object>();
            }

            int? id = IdOf(item);
            if (id == null || id == 0)
            {
                SetId(item, NextId());
            }
            else
            {
                _lastId = Math.Max(_lastId, id.Value);
                object old = table.Cast<object>().FirstOrDefault(x => IdOf(x) == id);
                if (old != null)
                {
                    table.Remove(old);
                }
            }

            table.Add(item);
            Changes[item] = ++_lastChange;
            Log.Add(new Change { At = DateTime.Now, UserName = Session.UserNameOrNull, State = id == null || id == 0 ? "Added" : "Changed", Item = Copy<object>(item), Type = type });
            return item;
        }

        /// <summary>The number of the item's last change (0: never), counting every save of any item: the cache ids of the client's caches.</summary>
        public static long ChangeOf(object item) => Changes.TryGetValue(item, out long change) ? change : 0;

        public static T Copy<T>(object item) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(item));

        public static List<T> SaveAll<T>(IEnumerable<T> items) => (items ?? Enumerable.Empty<T>()).Select(Save).ToList();

        public static void Delete<T>(T item)
        {
            if (item != null)
            {
                Delete<T>(IdOf(item));
            }
        }

        public static void Delete<T>(int? id)
        {
            foreach (IList table in Tables.Where(t => typeof(T).IsAssignableFrom(t.Key)).Select(t => t.Value))
            {
                foreach (object item in table.Cast<object>().Where(x => IdOf(x) == id).ToList())
                {
                    table.Remove(item);
                    Log.Add(new Change { At = DateTime.Now, UserName = Session.UserNameOrNull, State = "Deleted", Item = item, Type = item.GetType() });
                }
            }
        }

        public static void DeleteAll<T>(IEnumerable<T> items)
        {
            foreach (T item in items ?? Enumerable.Empty<T>())
            {
                Delete(item);
            }
        }

        /// <summary>Items whose property of each name (any case) equals the value (texts: any case), or is one of the values when a list is given.</summary>
        public static List<T> Where<T>(params (string Property, object Value)[] filters)
        {
            return All<T>().Where(x => filters.All(f => Equal(ValueOf(x, f.Property), f.Value))).ToList();
        }

        public static int? IdOf(object item)
        {
            object id = item?.GetType().GetProperties().FirstOrDefault(p => p.Name == "Id")?.GetValue(item);
            return id == null ? (int?)null : Convert.ToInt32(id);
        }

        public static object ValueOf(object item, string property)
        {
            return item.GetType().GetProperties().FirstOrDefault(p => string.Equals(p.Name, property, StringComparison.OrdinalIgnoreCase))?.GetValue(item);
        }

        private static void SetId(object item, int id)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties().Where(p => p.Name == "Id" && p.CanWrite))
            {
                property.SetValue(item, id);
            }
        }

        private static bool Equal(object itemValue, object wanted)
        {
            if (wanted is string text)
            {
                return itemValue is string s && string.Equals(s.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase);
            }

            if (wanted is IEnumerable list)
            {
                return list.Cast<object>().Any(w => Equal(itemValue, w));
            }

            if (itemValue is IEnumerable values && !(itemValue is string))
            {
                return values.Cast<object>().Any(v => Equal(v, wanted));
            }

            return Equals(Plain(itemValue), Plain(wanted));
        }

        private static object Plain(object value)
        {
            return value is Enum || (value is IConvertible && value.GetType().IsPrimitive && !(value is bool)) ? Convert.ToDecimal(value) : value;
        }
    }
}
