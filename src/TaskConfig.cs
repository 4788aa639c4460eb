/// <summary>
/// Plain record of a task's id, required count, award and description; ToString joins all four into
/// a single line.
/// </summary>
public class TaskConfig
{
    public int id; //任务编号
    public int TaskTotal; //任务次数  
    public int TaskAwark; //任务奖励
    public string TaskDetails; //任务具体说明


    public override string ToString()
    {
        return string.Format("ID:" + id + ",TaskTotal：" + TaskTotal + ",TaskAwark:" + TaskAwark + ",TaskDetails" + TaskDetails);
    }
}
