namespace CalriFen.EquipmentLayout {
    /// <summary>
    /// 插入类别
    /// </summary>
    public enum NumSelectType
    {
        No,//不是这些类别构件不需设置偏移
        Wall,//插入墙上的需设置偏移
        Place,//插入地面上的需设置偏移
        Ceiling//插入顶棚的需设置偏移
    }

    /// <summary>
    /// 设备布局 类型选择
    /// </summary>
    public enum EquipmentType
    {
        /// <summary>
        /// 灯具布局
        /// </summary>
        Lamp,
        /// <summary>
        /// 开关布局
        /// </summary>
        Switch,
        /// <summary>
        /// 插座布局
        /// </summary>
        Socket,
        /// <summary>
        /// 水泵布局
        /// </summary>
        Bump,
        /// <summary>
        /// 开关盒布局
        /// </summary>
        SwitchBox = 4,
        /// <summary>
        /// 开关箱布局
        /// </summary>
        SwitchBoxes,
        /// <summary>
        /// 变压器布局
        /// </summary>
        Transformer,
        /// <summary>
        /// 火警报警按钮
        /// </summary>
        fire,
        /// <summary>
        /// 火灾探测器
        /// </summary>
        fireDetector,
        /// <summary>
        /// 周界报警传感器
        /// </summary>
        Security,
        /// <summary>
        /// 环境监视探头
        /// </summary>
        MonitorProbe
    }

    /// <summary>
    /// 选择所对应的主题
    /// </summary>
    public enum SelectSubject
    {
        SelectTypeNone,
        SelectTypePlace,
        SelectTypeWall,
        SelectTypeCeiling
    }


    /// <summary>
    /// 主题
    /// </summary>
    public enum Subject
    {
        None,
        Place,
        Wall,
        Ceiling
    }

    /// <summary>
    /// 设备布置方式（取值同 CmdPlaceParent.m_insertType：0 点取，1 弧形，2 矩形，3 拉线）
    /// </summary>
    public enum EquipmentLayoutMethod
    {
        自由布置 = 0,
        弧形布置 = 1,
        矩形布置 = 2,
        拖拽布线 = 3
    }
}
