public class TaskMgr { public static TaskMgr Instance; }
