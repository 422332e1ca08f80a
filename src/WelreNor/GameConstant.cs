/*
 * Holds shared config keys and the fixed text shown during startup, which the startup states read
 * by array position.
 */
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public static class GameConstant
    {
        public static readonly string GameModeKey = "GameMode";
        public static readonly string GameModeDev = "dev";
        /// <summary>
        /// The client config key under which GetServerInfoState stores the channel id from the SDK.
        /// </summary>
        public static readonly string DitchIDKey = "DitchID";
        /// <summary>
        /// The states use these indexes directly: 1 for server info, 2 and 3 for the
        /// connection-failure box title and body, 4 for the version fetch, 5 for the list checks, 7
        /// for the first launch, 8 for the file compare and 9 for the download prompt. Entries 6
        /// and 9 are format strings with a {0:N2} megabyte placeholder, and 6 also takes a second
        /// value {1:N2}. Reordering the entries changes what each state shows.
        /// </summary>
        public static readonly string[] LoadingWords = {
            "正在加载游戏资源",
            "正在获取服务器信息",
            "提 示",
            "连接服务器失败，请检查网络后重试。",
            "正在获取最新资源版本",
            "检查资源更新",
            "正在更新资源 {0:N2}M/{1:N2}M",
            "首次进入游戏，正在初始化资源，请耐心等候...",
            "检查资源更新",
            "游戏需要下载{0:N2}M资源，检测到当前不在wifi环境，是否继续下载更新资源?",
            "正在读取游戏配置"
        };
        
        /// <summary>
        /// Has the same count as LoadingWords and keeps its format placeholders at indexes 6 and 9,
        /// so it can be read by the same indexes with string.Format.
        /// </summary>
        public static readonly string[] ShenHeLoadingWords = {
            "提示：装备替换可以完美继承强化属性噢",
            "正在获取服务器信息",
            "提 示",
            "连接服务器失败，请检查网络后重试。",
            "提示：创建并发展自己的军盟，赢取珍惜专属奖励",
            "提示：合理选择拖入技能槽的技能会使手动操作的战斗更加有利",
            "正在更新资源 {0:N2}M/{1:N2}M",
            "提示：击杀等级明显低于自身的怪物，获得的经验值会减少",
            "提示：经验药水和幸运药水离线挂机也生效",
            "本次更新内容大小约：{0:N2}M",
            "提示：夫妻羁绊越深，属性奖励越强！"
        };
        

        
        public static readonly string[] GameWords = {
            "提示",
            "是否退出游戏？",
            "确定",
            "取消"
        };
        
        public static readonly string[] LoadingTipsWords = {
            "每天上线签到可以获得一份不错的奖励噢！",
            "装备替换可以完美继承强化属性噢",
            "击杀无辜的玩家可能会被关入地牢",
            "击杀军盟BOSS可以掉落大量的橙装和红装，记得提醒盟主按时开启挑战",
            "只有橙色1星以上的装备才可以锻造套装",
            "勇士勋章怎么拿，挂机打100级以上野怪",
            "商城新上架了一批好东西，要不要剁手呢？",
            "打架打BOSS带龙女，刷经验带灵猴",
            "你知道吗，职业二转之后每次升级会给6个属性点",
            "这游戏怎么玩，任务+副本+挂机+打BOSS！",
            "组队打宝物试炼，可以无限刷积分！",
            "将装备锻造为套装可以获得大幅提升角色实力",
            "创建并发展自己的军盟，赢取珍惜专属奖励",
            "夫妻羁绊越深，属性奖励越强！",
            "自由PVP地图杀人不受红名惩罚",
            "通过日常中的周历来查看每周的活动时间",
            "进了监狱别灰心，里面也可以挂机打怪……",
            "VIP可以免费使用传送功能",
            "合理选择拖入技能槽的技能会使手动操作的战斗更加有利",
            "经验药水和幸运药水离线挂机也生效",
            "随着符文塔挑战层数提高，会解锁更多的高级符文类型",
            "命格试炼中购买黄金BOSS会大幅提高稀有命格的掉落几率",
            "击杀等级明显低于自身的怪物，获得的经验值会减少"
        };
        

    }
}
