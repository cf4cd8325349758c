using System.Linq;
using Caching.PgSql;
using ComparisonServices;
using Devart.Data.PostgreSql;
using Devart.Shell;
using Devart.SytaTor;
using Constants = Devart.SytaTor.Constants;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.PostgreSql;
using Moq;
using PgSqlCompareRules;
using PgSqlSerialization;
using Xunit;

namespace SytaTor.Tests
{
    public class CompareTests : IClassFixture<ProviderDatabase>
    {
        private readonly ProviderDatabase source;

        public CompareTests(ProviderDatabase source) => this.source = source;

        private static IDataConnectionSupport Support(ProviderDatabase db, PgSqlConnection connection)
        {
            var server = new Mock<IServerInformation>();
            server.Setup(s => s.IsPropertySupported(It.IsAny<string>())).Returns(true);
            var support = new Mock<IDataConnectionSupport>();
            support.Setup(s => s.ServerInformation).Returns(server.Object);
            support.Setup(s => s.ConnectionString).Returns(db.ConnectionString());
            support.Setup(s => s.Database).Returns(db.Name);
            support.Setup(s => s.LockIDbConnection(It.IsAny<string>())).Returns(connection);
            support.Setup(s => s.CreateCommand(It.IsAny<string>())).Returns((string text) => new PgSqlCommand(text));
            return support.Object;
        }

        /// <summary>
        /// Two databases whose item tables differ, compared through the PostgreSQL comparison
        /// service of the provider's container; the connection supports are mocks over the
        /// provider's own connections. The compare parts are registered as 003's registration
        /// names them (that registration is not in the build yet).
        /// </summary>
        [Fact]
        public void CountsRowsOnlyInSourceOnlyInTargetDifferentAndEqual()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
            {
                new PgSqlCommand("INSERT INTO item VALUES (4, 'four', 4, NULL)", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand("INSERT INTO item VALUES (3, 'three', 3, NULL); UPDATE item SET data = '\\x0103' WHERE id = 1", targetConnection).ExecuteNonQuery();

                var root = new DefaultIocContainer();
                IIocContainerBuilder provider = root.CreateContainer(Constants.PgSqlProviderId);
                new Devart.SytaTor.DbObjectModels.PostgreSql.IocModuleRegistration().Register(provider);
                new Devart.SytaTor.Repository.PostgreSql.IocModuleRegistration().Register(provider);
                provider.RegisterSingletone<PgSqlComparisonService, IComparisonService>();
                IIocContainerBuilder child = provider.CreateContainer(typeof(PgSqlComparisonService).GUID);
                child.Register<PgSqlDataComparison, IDataComparison>();
                child.Register<PgSqlDataComparisonDescriber, DataComparisonDescriber>();
                child.Register<PgSqlComparisonObjectMapper, DataComparisonObjectMapper>();
                child.Register<DataComparisonObject, DataComparisonObject>();
                child.Register<PgSqlCompareHelper, CompareHelper>();
                child.Register<PgSqlDataSerializer, IDataSerializer>();
                child.Register<PgSqlCacheBuilder, ICacheBuilder>();
                child.Register<PgSqlRecordsReader, RecordsReader>();

                IDataComparison comparison = root[Constants.PgSqlProviderId].Resolve<IComparisonService>().CreateDataComparison();
                comparison.SourceProvider = new PgSqlDatabaseMetadataProvider(source.Name, Support(source, sourceConnection));
                comparison.TargetProvider = new PgSqlDatabaseMetadataProvider(target.Name, Support(target, targetConnection));
                comparison.Compare();

                DataComparisonObject item = comparison.Result.ComparisonObjects.Single();
                Assert.Equal("item", item.Source.Name);
                Assert.Equal(new long[] { 1, 1, 1, 1 }, new[] { item.OnlyInSource, item.OnlyInTarget, item.Different, item.Equal });
            }
        }
    }
}
