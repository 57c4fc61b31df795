// Test data: a module's tests that the unit test folder's actions run.
using System;
using DecisionsFramework.Utilities.FrameworkUnitTests;
using NUnit.Framework;

namespace Tests.Samples
{
    [TestFixture]
    public class SampleFixture
    {
        [Test]
        public void Passes()
        {
        }

        [Test]
        [Category("Slow")]
        public void Fails() => Assert.Fail("fails on purpose");
    }

    public class NativeSample : IUnitTest
    {
        public void Works()
        {
        }

        public void Breaks() => throw new InvalidOperationException("broken");
    }
}
