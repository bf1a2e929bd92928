/*
 * Checks rules below the UI by calling them directly: how packed wave type numbers split into
 * digit types, how the weighted two- and three-way type picks of LevelSpawnDataControler behave at
 * their extremes and in between, the shape of WaveEnemyInfo's level table, and GameService's page
 * fetch against a local HTTP listener.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void PackedWaveTypesSplitIntoTheirDigits()
    {
        Game();
        HashSet<int> two = new HashSet<int>(), three = new HashSet<int>();
        // ConvertType picks one digit of the packed number at random; 60 draws are enough to see
        // every digit of 45 and of 123.
        for (int i = 0; i < 60; i++)
        {
            two.Add(Spawner.instance.ConvertType(45));
            three.Add(Spawner.instance.ConvertType(123));
        }
        Assert.Equal(new[] { 4, 5 }, two.OrderBy(t => t));
        Assert.Equal(new[] { 1, 2, 3 }, three.OrderBy(t => t));
        LevelSpawnDataControler level = new LevelSpawnDataControler(3, 6);
        // A weight of 6 always gives the first type and a weight of 0 always gives the second.
        Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(9, level.GetRandomTypeInTwo(9, 1, 6, 6)));
        Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(1, level.GetRandomTypeInTwo(9, 1, 6, 0)));
        // With weights 0 and 6 the pick is always the middle type; with 0 and 0 it is always the
        // last.
        Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(2, level.GetRandomTypeInThree(3, 2, 1, 6, 0, 6)));
        Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(1, level.GetRandomTypeInThree(3, 2, 1, 6, 0, 0)));
        // A weight of 2 gives the first type about a third of the time, which is 150 to 250 of 600
        // draws around the expected 200.
        Assert.InRange(Enumerable.Range(0, 600).Count(i => level.GetRandomTypeInTwo(9, 1, 6, 2) == 9), 150, 250);
    }

    [Fact]
    public void WaveDataHasSeventeenLevelsInOrder()
    {
        WaveEnemyInfo waves = new WaveEnemyInfo();
        // Level 1 has 5 enemies, all of type 1.
        Assert.Equal(5, waves.GetNumEnemyInWave(1));
        Assert.Equal(1, waves.GetTypeEnemy(1));
        // Each of levels 1 to 17 packs one to three nonzero digits, so every digit ConvertType can
        // return is a real type.
        Assert.All(Enumerable.Range(1, 17), level => Assert.InRange(waves.GetTypeEnemy(level), 1, 999));
        Assert.All(Enumerable.Range(1, 17), level => Assert.DoesNotContain('0', waves.GetTypeEnemy(level).ToString()));
    }

    [Fact]
    public void ConnectionCheckReadsTheStartOfASuccessfulAnswerOnly()
    {
        Returning();
        Load(0);
        Click("Connect");
        Click("Leaderboard");
        // Binding to port 0 has the system pick a free port, which is then released for the HTTP
        // listener.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string prefix = "http://127.0.0.1:" + port + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        // The server thread answers exactly two requests: 200 for /ok and 404 for anything else,
        // each with the same body.
        Thread server = new Thread(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                HttpListenerContext context = listener.GetContext();
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/ok" ? 200 : 404;
                byte[] body = System.Text.Encoding.ASCII.GetBytes("<html>hello</html>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        server.Start();
        string ok = GameService.Instance.GetHtmlFromUri(prefix + "ok");
        string missing = GameService.Instance.GetHtmlFromUri(prefix + "missing");
        server.Join(5000);
        listener.Stop();
        // A successful fetch is 80 characters long: the body followed by '\0' padding.
        Assert.Equal(80, ok.Length);
        Assert.StartsWith("<html>hello</html>\0", ok);
        // A non-200 answer gives an empty string, and so does a request after the listener has
        // stopped.
        Assert.Equal("", missing);
        Assert.Equal("", GameService.Instance.GetHtmlFromUri(prefix + "ok"));
        Assert.False(GameService.Instance.HasConnected());
    }
}
