/// <summary>
/// 从战斗回大厅时要打开的界面，值即 HallSys.GotoScene 的类型。
/// </summary>
public class FormScene
{
    public static class Index
    {
        /// <summary>
        /// These are plain ints so they can be passed straight to HallSys.GotoScene.
        /// </summary>
        public const int HomeScene = 0;             //主界面
        public const int GetWeaponScene = 1;        //商店
        public const int WeaponUpdateScene = 2;     //宝库（武器升级）
    }
}
