/*
 * Gives Prism modules a fixed start-up sequence: the Unity container, event aggregator and region
 * manager are filled in through property injection, and Initialize runs a subclass's type
 * registration before its event subscriptions.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace BririTor.Common.MVPBase
{
    /// <summary>
    /// 模块的基类
    /// </summary>
    public abstract class ModuleBase : IModule
    {
        #region Fields

        /// <summary>
        /// Unity 容器
        /// </summary>
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// Prism引擎提供的事件处理机制
        /// </summary>
        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Prism引擎提供的模块组织容器
        /// </summary>
        [Dependency]
        public IRegionManager RegionManager { get; set; }

        #endregion

        /// <summary>
        /// 重写IModule的方法，程序启动的时候通过此方法来加载模块
        /// </summary>
        public void Initialize()
        {
            // Runs before SubscribeEvents, so any type registered here can already be resolved by
            // the subscription code.
            RegisterTypes();
            SubscribeEvents();
        }

        #region Internal Method
        /// <summary>
        /// 自定义类型在该模块中注册
        /// </summary>
        protected abstract void RegisterTypes();
        /// <summary>
        /// 自定义事件在该模块中订阅
        /// </summary>
        protected abstract void SubscribeEvents();
        #endregion
    }
}
