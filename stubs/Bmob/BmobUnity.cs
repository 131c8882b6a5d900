// Replacement for the Bmob Unity SDK's BmobUnity, written from the scripts' calls, answering from a
// stand-in for the Bmob cloud: one in-memory user table that every BmobUnity shares for the run.
// Each answer comes on a later frame, as a network reply would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cn.bmob.exception;
using cn.bmob.http;
using cn.bmob.io;
using cn.bmob.response;
using UnityEngine;

namespace cn.bmob.api
{
    public class BmobUnity : MonoBehaviour
    {
        /// <summary>The cloud's user records, column name to value; empty when a run starts.</summary>
        internal static readonly List<Dictionary<string, object>> users = new List<Dictionary<string, object>>();

        public void Signup<T>(T user, BmobCallback<SignupCallbackData> callback) where T : BmobUser
        {
            SignupCallbackData answer = null;
            // Only a taken username is refused here: a null username matches no record, so that
            // signup goes ahead, and an email that another user already has is stored again,
            // whereas the Bmob cloud rejects a new user who has no username or whose email is
            // taken.
            if (Find("username", user.username) == null)
            {
                var output = new BmobOutput();
                user.write(output, true);
                var record = new Dictionary<string, object>(output.fields);
                record["objectId"] = NewId();
                record["sessionToken"] = NewId();
                record["createdAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                users.Add(record);
                answer = new SignupCallbackData
                {
                    objectId = (string)record["objectId"], sessionToken = (string)record["sessionToken"], createdAt = (string)record["createdAt"]
                };
            }
            Reply(callback, answer, 202, "username '" + user.username + "' already taken.");
        }

        public void Login<T>(string username, string password, BmobCallback<T> callback) where T : BmobUser, new()
        {
            var record = Find("username", username);
            T user = null;
            if (record != null && Equals(record.GetValueOrDefault("password"), password))
            {
                user = new T();
                user.readFields(new BmobInput(record));
            }
            Reply(callback, user, 101, "username or password incorrect.");
        }

        public void Reset(string email, BmobCallback<EmptyCallbackData> callback)
        {
            var answer = Find("email", email) == null ? null : new EmptyCallbackData { msg = "ok" };
            Reply(callback, answer, 205, "no user found with email '" + email + "'.");
        }

        /// <summary>Merges the columns that write(output, false) puts into the stored record.</summary>
        public void UpdateUser(string objectId, BmobUser user, string sessionToken, BmobCallback<UpdateCallbackData> callback)
        {
            var record = Find("objectId", objectId);
            UpdateCallbackData answer = null;
            if (record != null && Equals(record["sessionToken"], sessionToken))
            {
                var output = new BmobOutput();
                user.write(output, false);
                foreach (var column in output.fields) record[column.Key] = column.Value;
                record["updatedAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                answer = new UpdateCallbackData { updatedAt = (string)record["updatedAt"] };
            }
            Reply(callback, answer, 206, "object not found or session token invalid.");
        }

        static Dictionary<string, object> Find(string column, string value) =>
            value == null ? null : users.FirstOrDefault(u => Equals(u.GetValueOrDefault(column), value));

        static string NewId() => Guid.NewGuid().ToString("N").Substring(0, 10);

        void Reply<R>(BmobCallback<R> callback, R response, int code, string message) where R : class =>
            StartCoroutine(Later(() => callback(response, response == null ? new BmobException(new Status(code, message)) : null)));

        static IEnumerator Later(Action answer)
        {
            yield return null;
            answer();
        }
    }
}
