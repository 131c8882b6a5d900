/*
 * Bmob table record with a score, a player name and a cheat flag, read and written under the keys
 * score, playerName and cheatMode. Inside this namespace the name refers to this class rather than
 * the Unity type.
 */
using UnityEngine;
using cn.bmob.io;
using cn.bmob.api;
using cn.bmob.http;
using cn.bmob.response;
using cn.bmob.exception;

namespace cn.bmob.example
{
    class GameObject : BmobTable
    {
        private string fTable;
        public GameObject()
        {
        }

        public GameObject(string tableName) : base()
        {
            fTable = tableName;
        }

        /// <summary>
        /// 游戏的分数
        /// </summary>
        public BmobInt score { get; set; }

        /// <summary>
        /// 玩家名
        /// </summary>
        public string playerName { get; set; }

        /// <summary>
        /// 玩家是否作弊
        /// </summary>
        public BmobBoolean cheatMode { get; set; }

        public override string table
        {
            get
            {
                // A table name given to the constructor overrides the base name; the parameterless
                // constructor keeps the base one.
                if (fTable != null)
                {
                    return fTable;
                }
                return base.table;
            }
        }

        public override void readFields(BmobInput input)
        {
            // The base call handles the inherited fields; the keys here must match those used in
            // write.
            base.readFields(input);
            this.score = input.getInt("score");
            this.cheatMode = input.getBoolean("cheatMode");
            this.playerName = input.getString("playerName");
        }

        public override void write(BmobOutput output, bool all)
        {
            base.write(output, all);
            output.Put("score", this.score);
            output.Put("cheatMode", this.cheatMode);
            output.Put("playerName", this.playerName);
        }
    }
}
