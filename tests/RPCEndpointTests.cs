/*
 * Tests how RPCEndpoint registers method names, on endpoints over a MemoryStream that never start
 * listening. With plain names, a method name that is already registered throws, while
 * FullyQualifyNames lets the same interface be attached twice.
 */
using System;
using System.IO;
using DalleFen;
using Xunit;

namespace DalleFen.Tests;

public class RPCEndpointTests
{
    [Fact]
    public void AttachingTheSameInterfaceTwiceNeedsFullyQualifiedNames()
    {
        using (var flat = RPCEndpoint.Create(new MemoryStream(), typeof(IServer).Assembly))
        {
            flat.Attach<IServer>();
            // The second Attach registers GetPatientsAsync again under the same plain name, which
            // throws.
            var e = Assert.Throws<Exception>(() => flat.Attach<IServer>());
            Assert.StartsWith("cannot add method GetPatientsAsync for DalleFen.IServer", e.Message);
        }

        using var qualified = RPCEndpoint.Create(new MemoryStream(), typeof(IServer).Assembly);
        qualified.FullyQualifyNames = true;
        qualified.Attach<IServer>();
        qualified.Attach<IServer>();
    }

    [Fact]
    public void ClassTargetsClashOnlyOnTheirOwnMethodNames()
    {
        using var flat = RPCEndpoint.Create(new MemoryStream(), typeof(IServer).Assembly);
        flat.AddLocalRpcTarget(new First());
        flat.AddLocalRpcTarget(new Second());
        // First and Second register Ping and Pong side by side; only a second First repeats a
        // name, and the message gives the nested type's CLR name with a plus sign.
        var e = Assert.Throws<Exception>(() => flat.AddLocalRpcTarget(new First()));
        Assert.StartsWith("cannot add method Ping for DalleFen.Tests.RPCEndpointTests+First", e.Message);
    }

    class First { public int Ping() => 1; }
    class Second { public int Pong() => 2; }
}
