namespace LORDEVEL.PublicData
{
    /// <summary>
    /// 设计配置路径
    /// </summary>
    public class FilePath
    {
         /// <summary>
         /// Stored paths are plain strings and are never checked for existence here.
         /// </summary>
         public string pmPath;
        /// <summary>
        /// 道路名
        /// </summary>
         public string dlPath;

        /// <summary>
        /// 桩号名
        /// </summary>
         public string zdPath;

        /// <summary>
        /// 断链文件名
        /// </summary>
         public string dpfPath;
        /// <summary>
        /// 计算路线文件实体
        /// 主线左（右）|主线左（右）左匝线（右匝线）
        /// </summary>
         public string roadName;
        /// <summary>
        /// 选择路线
        /// </summary>
         public bool IsApplyRules;

        /// <summary>
        /// 1表示左线  0表示右线
        /// </summary>
         public bool Nei;

    }
}
