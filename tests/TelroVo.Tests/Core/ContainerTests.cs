/*
 * Checks the lifetimes and lookups of the TinyIoC container: singleton against multi-instance
 * registrations, factories that run only once, and keyed factories that forward to a concrete
 * registration. It also checks that resolution fails when a dependency is missing.
 */
using System;
using TinyIoC;
using Xunit;

namespace TelroVo.Tests
{
    public class ContainerTests
    {
        public interface IClock { }
        public class Clock : IClock { }
        public class Agenda
        {
            public Agenda(IClock clock) => Clock = clock;
            public IClock Clock { get; }
        }
        public abstract class Screen { }
        public class CaseScreen : Screen { }

        [Fact]
        public void SingletonGivesOneInstanceAndMultiInstanceANewOneEachTime()
        {
            var container = new TinyIoCContainer();
            container.Register<IClock, Clock>().AsSingleton();
            container.Register<Agenda>().AsMultiInstance();

            var first = container.Resolve<Agenda>();
            var second = container.Resolve<Agenda>();

            Assert.NotSame(first, second);
            // Both agendas receive the clock through their constructor, and the singleton
            // registration makes it the same object.
            Assert.Same(first.Clock, second.Clock);
            Assert.Same(container.Resolve<IClock>(), first.Clock);
        }

        [Fact]
        public void SingletonFactoryRunsOnlyOnFirstResolve()
        {
            var container = new TinyIoCContainer();
            var runs = 0;
            // The factory counts its runs; AsSingleton keeps the first result, so two resolves
            // leave the count at 1.
            container.Register((c, _) => { runs++; return new Clock(); }).AsSingleton();

            Assert.Same(container.Resolve<Clock>(), container.Resolve<Clock>());
            Assert.Equal(1, runs);
        }

        [Fact]
        public void KeyedFactoryForwardsToTheConcreteRegistrationUntilUnregistered()
        {
            var container = new TinyIoCContainer();
            container.Register(typeof(CaseScreen)).AsMultiInstance();
            container.Register<Screen>((c, _) => c.Resolve(typeof(CaseScreen)) as Screen, "Case");

            var screen = container.Resolve<Screen>("Case");

            Assert.IsType<CaseScreen>(screen);
            // Each keyed resolve runs the factory again, and CaseScreen is multi-instance, so the
            // two screens differ.
            Assert.NotSame(screen, container.Resolve<Screen>("Case"));

            Assert.True(container.Unregister<Screen>("Case"));
            // Once the key is removed, nothing serves Screen under Case, and resolution throws.
            Assert.Throws<TinyIoCResolutionException>(() => container.Resolve<Screen>("Case"));
        }

        [Fact]
        public void UnregisteredInterfaceCannotBeResolved()
        {
            var container = new TinyIoCContainer();

            // Agenda itself is concrete, but its constructor needs IClock, which this container
            // never registered.
            Assert.Throws<TinyIoCResolutionException>(() => container.Resolve<Agenda>());
        }
    }
}
