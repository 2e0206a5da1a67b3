using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Main.Views;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        private readonly StartedProgram program;

        public StartTests(StartedProgram program)
        {
            this.program = program;
        }

        // The start registers the services and MainForm opens with the title bar, Home and the navigation bar.
        [Fact]
        public void StartOpensHome()
        {
            Assert.True(program.WaitFor(() => CommonWorkspaces.Body.ActiveSmartPart is HomeView));
            Assert.True(program.Ui(() => CommonWorkspaces.Header.ActiveSmartPart is TitleBarView && CommonWorkspaces.Navigation.ActiveSmartPart is NavigationBarView));
        }
    }
}
