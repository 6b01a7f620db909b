/*
 * Tests the client's text-mining calls, each on a fresh database, expecting 0 on success and a
 * negative code on failure, with failure codes also stored in LastErrorCode. Engines bundles the
 * init, sample-begin and shut-down calls of the four engines so every test can walk them the same
 * way. The tests fix an order: an engine must be initialised before it accepts samples or
 * shut-down, a second init of a running engine fails, and closing the domain lets it be
 * initialised again.
 */
using System;
using TPI;
using Xunit;

namespace TpiClientWrapper.Tests
{
    public class TextMiningTests
    {
        // Init, AddStructralSample_Begin and ShutDown of each of a domain's four engines.
        private static Func<int, int>[][] Engines(Client client)
        {
            // Each row holds init at index 0, sample-begin at 1 and shut-down at 2; the lambdas
            // fix the extra arguments some calls take, such as 1 and 50 for the classifier.
            return new[]
            {
                new Func<int, int>[] { d => client.TM_TextClassifierLearner_Init(d, 1), client.TM_TextClassifierLearner_AddStructralSample_Begin, client.TM_TextClassifierLearner_ShutDown },
                new Func<int, int>[] { d => client.TM_TextClassifier_Init(d, 1, 50), client.TM_TextClassifier_AddStructralSample_Begin, d => client.TM_TextClassifier_ShutDown(d, 1) },
                new Func<int, int>[] { client.TM_VSMModelGenerator_Init, client.TM_VSMModelGenerator_AddStructralSample_Begin, client.TM_VSMModelGenerator_ShutDown },
                new Func<int, int>[] { client.TM_KeyWordExtrator_Init, client.TM_KeyWordExtrator_AddStructralSample_Begin, client.TM_KeyWordExtrator_ShutDown }
            };
        }

        [Fact]
        public void RunsEachEngineOfADomain()
        {
            Client client = Server.Connect();
            foreach (Func<int, int>[] engine in Engines(client))
            {
                // Order matters here: shutting down or adding samples before init hits an engine
                // that is off, which fails.
                Assert.Equal(0, engine[0](3));
                Assert.Equal(0, engine[1](3));
                Assert.Equal(0, engine[2](3));
            }

            // Two searches on one domain must each get a positive handle, and the handles must
            // differ.
            int first = client.TM_SimSearcher_Begin(3);
            int second = client.TM_SimSearcher_Begin(3);
            Assert.True(first > 0);
            Assert.True(second > 0);
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void EngineThatIsOffRefusesShutDownAndSamples()
        {
            Client client = Server.Connect();
            foreach (Func<int, int>[] engine in Engines(client))
            {
                // No init has run, so every engine is still off.
                int value = engine[2](3);
                Assert.True(value < 0);
                Assert.Equal(value, client.LastErrorCode);
                value = engine[1](3);
                Assert.True(value < 0);
                Assert.Equal(value, client.LastErrorCode);
            }
        }

        [Fact]
        public void NegativeDomainHandleFails()
        {
            Client client = Server.Connect();

            Assert.True(client.TM_VSMModelGenerator_Init(-1) < 0);
            Assert.True(client.TM_SimSearcher_Begin(-1) < 0);
            Assert.True(client.TM_CloseDomain(-1) < 0);
            Assert.True(client.LastErrorCode < 0);
        }

        [Fact]
        public void CloseDomainTurnsItsEnginesOff()
        {
            Client client = Server.Connect();
            Assert.Equal(0, client.TM_KeyWordExtrator_Init(5));
            // A second init of a running engine is refused until the domain is closed.
            Assert.True(client.TM_KeyWordExtrator_Init(5) < 0);

            Assert.Equal(0, client.TM_CloseDomain(5));
            Assert.Equal(0, client.TM_KeyWordExtrator_Init(5));
        }

        [Fact]
        public void UnconnectedClientFailsEachCall()
        {
            // Connect is never called, so even the first init must fail.
            Client client = new Client();
            foreach (Func<int, int>[] engine in Engines(client))
            {
                Assert.True(engine[0](3) < 0);
                Assert.True(engine[1](3) < 0);
                Assert.True(engine[2](3) < 0);
            }
            Assert.True(client.TM_SimSearcher_Begin(3) < 0);
            Assert.True(client.TM_CloseDomain(3) < 0);
        }
    }
}
