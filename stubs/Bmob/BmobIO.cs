// Replacement for the part of the Bmob Unity SDK that the scripts call (cn.bmob.io, cn.bmob.http,
// cn.bmob.response), written from those callers. Records go out and come back as column maps.
using System.Collections.Generic;
using cn.bmob.exception;

namespace cn.bmob.io
{
    public class BmobValue<T>
    {
        readonly T value;
        public BmobValue(T value) => this.value = value;
        public T Get() => value;
    }

    public class BmobInt : BmobValue<int>
    {
        public BmobInt(int value) : base(value) { }
        public static implicit operator BmobInt(int value) => new BmobInt(value);
    }

    public class BmobBoolean : BmobValue<bool>
    {
        public BmobBoolean(bool value) : base(value) { }
    }

    /// <summary>The columns a record writes; a column left null is not sent.</summary>
    public class BmobOutput
    {
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        public void Put(string key, string value) { if (value != null) fields[key] = value; }
        public void Put<T>(string key, BmobValue<T> value) { if (value != null) fields[key] = value.Get(); }
    }

    /// <summary>The columns of a record as the cloud answers them; a missing column reads as null.</summary>
    public class BmobInput
    {
        readonly IDictionary<string, object> fields;
        internal BmobInput(IDictionary<string, object> fields) => this.fields = fields;
        public string getString(string key) => fields.TryGetValue(key, out var v) ? v as string : null;
        public BmobInt getInt(string key) => fields.TryGetValue(key, out var v) && v is int i ? new BmobInt(i) : null;
        public BmobBoolean getBoolean(string key) => fields.TryGetValue(key, out var v) && v is bool b ? new BmobBoolean(b) : null;
    }

    public class BmobTable
    {
        /// <summary>The table the record lives in: by default the class's name.</summary>
        public virtual string table => GetType().Name;
        public string objectId { get; set; }
        public virtual void readFields(BmobInput input) => objectId = input.getString("objectId");
        public virtual void write(BmobOutput output, bool all) { }
    }

    public class BmobUser : BmobTable
    {
        public override string table => "_User";
        public string username { get; set; }
        public string password { get; set; }
        public string email { get; set; }
        public string sessionToken { get; set; }

        public override void readFields(BmobInput input)
        {
            base.readFields(input);
            username = input.getString("username");
            email = input.getString("email");
            sessionToken = input.getString("sessionToken");
        }

        public override void write(BmobOutput output, bool all)
        {
            base.write(output, all);
            output.Put("username", username);
            output.Put("password", password);
            output.Put("email", email);
        }
    }
}

namespace cn.bmob.http
{
    public delegate void BmobCallback<T>(T response, BmobException exception);
}

namespace cn.bmob.response
{
    public class Status
    {
        public Status(int code, string message) { this.code = code; this.message = message; }
        public int code { get; private set; }
        public string message { get; private set; }
        public override string ToString() => "[" + code + "] " + message;
    }

    public class SignupCallbackData
    {
        public string objectId, sessionToken, createdAt;
    }

    public class EmptyCallbackData
    {
        public string msg;
    }

    public class UpdateCallbackData
    {
        public string updatedAt;
    }
}
