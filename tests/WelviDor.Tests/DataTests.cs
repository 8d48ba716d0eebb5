/*
 * Checks the ToDateTime string extension: a timestamp with milliseconds parses to that exact
 * DateTime, and unparseable text yields null.
 */
using System;
using WelviDor.Data;
using Xunit;

namespace WelviDor.Tests
{
    public class DataTests
    {
        [Fact]
        public void ToDateTime_ParsesGoodString()
        {
            Assert.Equal(new DateTime(2019, 5, 6, 7, 8, 9, 123), "2019-05-06 07:08:09.123".ToDateTime());
        }

        [Fact]
        public void ToDateTime_ReturnsNullForBadString()
        {
            Assert.Null("not a date".ToDateTime());
        }
    }
}
