/*
 * Maps one letter record to a Bmob table. readFields fills the properties from a fetched row, and
 * write sends them back under the same keys. The optional constructor argument chooses which table
 * is used.
 */
using cn.bmob.io;

public class LetterDB : BmobTable
{
    private string fTable;

    //无参构造函数为必须的，否则可能无法获得对象
    public LetterDB()
    {
    }

    /**带tableName的构造函数，会把数据保存在相应的表中
	 */
    public LetterDB(string tableName)
    {
        this.fTable = tableName;
    }

    public string tip { get; set; }
    public string content { get; set; }
    public BmobBoolean isread { get; set; }
    public string receiver { get; set; }
    public string sender { get; set; }
    public string sendtime { get; set; }
    public BmobInt coin { get; set; }


    /// <summary>
    /// Falls back to the base table name only when no name was passed to the constructor.
    /// </summary>
    public override string table { get { if (fTable != null) { return fTable; } return base.table; } }

    public override void readFields(BmobInput input)
    {
        base.readFields(input);
        this.tip = input.getString("tip");
        this.content = input.getString("content");
        this.isread = input.getBoolean("isread");
        this.receiver = input.getString("receiver");
        this.sender = input.getString("sender");
        this.sendtime = input.getString("sendtime");
        this.coin = input.getInt("coin");
    }

    /// <summary>
    /// The keys here must match those read in readFields, or saved fields would not load back.
    /// </summary>
    public override void write(BmobOutput output, bool all)
    {
        base.write(output, all);
        output.Put("tip", this.tip);
        output.Put("content", this.content);
        output.Put<bool>("isread", this.isread);
        output.Put("receiver", this.receiver);
        output.Put("sender", this.sender);
        output.Put("sendtime", this.sendtime);
        output.Put<int>("coin", this.coin);
    }
}
