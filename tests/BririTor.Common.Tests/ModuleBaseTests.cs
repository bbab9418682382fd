/*
 * Checks that ModuleBase's Initialize runs RegisterTypes before SubscribeEvents, using a subclass
 * that records each step.
 */
using System.Collections.Generic;
using BririTor.Common.MVPBase;
using Microsoft.Practices.Prism.Modularity;
using Xunit;

namespace BririTor.Common.Tests
{
    public class ModuleBaseTests
    {
        private class Module : ModuleBase
        {
            public readonly List<string> Steps = new List<string>();

            protected override void RegisterTypes()
            {
                Steps.Add("RegisterTypes");
            }

            protected override void SubscribeEvents()
            {
                Steps.Add("SubscribeEvents");
            }
        }

        [Fact]
        public void InitializeRegistersTypesBeforeSubscribingEvents()
        {
            // Initialize is reached through the IModule cast, as the host's module manager reaches
            // it, and not by a direct call.
            var module = new Module();

            ((IModule)module).Initialize();

            Assert.Equal(new[] { "RegisterTypes", "SubscribeEvents" }, module.Steps);
        }
    }
}
