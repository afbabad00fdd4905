/*
 * Stores entities of type T in one SQLite file per user, named after T's full type name, and keeps
 * all of them in a static in-memory list that every query reads from. GetConnection picks the
 * current user's connection and creates the table on first use, and the warm-up loads the list
 * from that connection whenever the user changes. Add and remove write to SQLite under a shared
 * lock and then patch the cached list. Synchronous methods wrap their async versions through
 * AsyncHelper.RunSynchronously. Rows are wrapped in UniqueIdentityModelDocument<T> when T
 * implements IUniqueIdentityModel, otherwise in IdentityModelDocument<T>.
 */
using Common.Collections;
using Common.Data;
using Common.Security.Claims;
using Common.Threading.Tasks;
using Common.Xamarin.Services;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Threading.Tasks;
using static SQLite.SQLite3;

namespace Common.Services
{
    /// <summary>Provide sqlite Object Relational Mapping (ORM).</summary>
    /// <typeparam name="T">The type of entities that will be stored.</typeparam>
    public class SqliteRepository<T> : IRepository<T>, IReadRepository<T>, IWarmupRepository, IDisposable, IDataOptimizedRepository<T>, IRepositoryGetById<T> where T : IIdentityModel
    {
        private readonly IFileSystem _fileSystem;
        private readonly ICurrentUserProvider _currentUserProvider;
        /// <summary>
        /// Keyed by user id, or "anonymous" when there is no user; GetConnection clears it before
        /// adding, so it holds at most one connection.
        /// </summary>
        private readonly IDictionary<string, SQLiteConnection> _connectionsByUser = new Dictionary<string, SQLiteConnection>();

        /// <summary>Create a new instance of this type.</summary>
        /// <param name="fileSystem">The file system to use.</param>
        /// <param name="currentUserProvider">The provider of the current user</param>
        public SqliteRepository(IFileSystem fileSystem
            , ICurrentUserProvider currentUserProvider)
        {
            _fileSystem = fileSystem;
            _currentUserProvider = currentUserProvider;
        }

        /// <summary>
        /// Uses double-checked locking: the check outside the lock skips locking once a connection
        /// exists, and the check inside stops two threads from both opening the file.
        /// </summary>
        private SQLiteConnection GetConnection()
        {
            var user = _currentUserProvider.User?.GetUserId() ?? "anonymous";
            if (!_connectionsByUser.ContainsKey(user))
            {
                lock (_initLock)
                {
                    if (!_connectionsByUser.ContainsKey(user))
                    {
                        var file = MakeFile(user);
                        // The third argument is SQLite-net's storeDateTimeAsTicks; ReadWrite has
                        // no Create flag, so the file must already exist, which MakeFile ensures.
                        var connection = new SQLiteConnection(file.FullPath, SQLiteOpenFlags.ReadWrite, true);

                        // The wrapper type chosen here must match the one used by the warm-up, add
                        // and remove paths, or they would address a different table.
                        if (typeof(IUniqueIdentityModel).IsAssignableFrom(typeof(T)))
                        {
                            connection.CreateTable<UniqueIdentityModelDocument<T>>(CreateFlags.AllImplicit);
                        }
                        else
                        {
                            connection.CreateTable<IdentityModelDocument<T>>(CreateFlags.AllImplicit);
                        }
                        // The previous user's connection is dropped from the map here; the warm-up
                        // closes it when it sees that the connection has changed.
                        _connectionsByUser.Clear();
                        _connectionsByUser[user] = connection;
                    }
                }
            }

            return _connectionsByUser[user];
        }

        /// <summary>
        /// Opens or creates a folder named after the user and returns "&lt;T full name&gt;.sqlite"
        /// inside it, reusing the file if present.
        /// </summary>
        private IFile MakeFile(string folder)
        {
            var fileName = typeof(T).FullName;
            var home = this._fileSystem.LocalStorage.CreateFolder(folder, Plugin.NetStandardStorage.Abstractions.Types.CreationCollisionOption.OpenIfExists);
            // Deletes every file that LocalStorage.GetFiles returns whose path ends in "sqlite",
            // each time a new connection is set up.
            foreach (var file in this._fileSystem.LocalStorage.GetFiles().Where(f => f.FullPath.EndsWith("sqlite")))
            {
                file.Delete();
            }
            return home.CreateFile(fileName + ".sqlite", Plugin.NetStandardStorage.Abstractions.Types.CreationCollisionOption.OpenIfExists);
        }
        /// <summary>
        /// Each read runs GetConnection, so it always follows the current user.
        /// </summary>
        private SQLiteConnection Connection => GetConnection();

        /// <summary>Returns all the elements of the collection.</summary>
        /// <returns>All elements.</returns>
        public async Task<List<T>> GetDatabase()
        {
            await this.EnsureWarmupAsync();
            return _database;
        }

        /// <summary>Returns all the elements of the collection.</summary>
        /// <returns>All elements.</returns>
        public async Task<List<T>> ReadDatabase()
        {
            // Returns a copy, so callers can enumerate or change it without touching the shared
            // cache that GetDatabase returns.
            return (await this.GetDatabase()).ToList();
        }

        /// <summary>
        /// Static in a generic class, so one list is shared by every repository instance of the
        /// same T, even across users until the next warm-up.
        /// </summary>
        private static List<T> _database;
        /// <summary>
        /// _mustWarmup marks the cache stale; _warmingUp is raised while the list is being
        /// reloaded.
        /// </summary>
        private bool _mustWarmup, _warmingUp;
        private SQLiteConnection _currentWarmDatabase;
        private readonly object _initLock = new object(), _warmupLock = new object(), _modifyLock = new object();

        public Task EnsureWarmupAsync()
        {
            return Warmup();
        }

        private async Task Warmup()
        {
            // Reloads when nothing is cached or the connection has changed since the last load,
            // for example after the signed-in user changes.
            if (_database == null || !Object.Equals(this._currentWarmDatabase, this.Connection))
            {
                this._mustWarmup = true;
            }

            lock (_warmupLock)
            {
                // Loads only when marked stale; the lock makes concurrent callers wait for the
                // running load instead of starting another.
                if (_mustWarmup && (_database == null || !_warmingUp))
                {
                    _warmingUp = true;
                    try
                    {
                        // Closes the connection the cache was loaded from only when it differs
                        // from the current one.
                        if (!Object.Equals(_currentWarmDatabase, Connection))
                        {
                            _currentWarmDatabase?.Close();
                            _currentWarmDatabase?.Dispose();
                        }

                        // Recording the connection lets the check above skip the next warm-up
                        // until the user changes.
                        _currentWarmDatabase = this.Connection;
                        _database?.Clear();

                        // Reads all rows and keeps only the unwrapped Item of each wrapper.
                        _database = ((typeof(IUniqueIdentityModel).IsAssignableFrom(typeof(T)))
                            ? Connection.Table<UniqueIdentityModelDocument<T>>().ToList().Select(x => x.Item)
                            : Connection.Table<IdentityModelDocument<T>>().Select(x => x.Item)).ToList();
                    }
                    finally
                    {
                        _warmingUp = false;
                        this._mustWarmup = false;
                    }
                }
            }
        }

        /// <summary>Create a new record.</summary>
        /// <param name="entities">Entities to save.</param>
        public void Add(params T[] entities) => AsyncHelper.RunSynchronously(() => this.AddAsync(entities));

        /// <summary>
        /// Wraps the entity in the document type that matches T's table.
        /// </summary>
        private DocumentBase<T> ProjectForAdd(T item)
        {
            DocumentBase<T> doc;
            if (typeof(IUniqueIdentityModel).IsAssignableFrom(typeof(T)))
            {
                doc = new UniqueIdentityModelDocument<T> { Item = item };
            }
            else
            {
                doc = new IdentityModelDocument<T> { Item = item };
            }
            return doc;
        }
        public async Task AddAsync(params T[] entities)
        {
            // database is a snapshot copy used for comparisons; liveDatabase is the shared cache
            // that gets patched.
            var database = await this.ReadDatabase();
            var liveDatabase = await this.GetDatabase();
            lock (this._modifyLock)
            {
                // Entities split by T's equality: ones not yet cached are inserted, ones already
                // cached are updated, each in one transaction. With cache {A, B} and entities {B',
                // C}, where B' equals B, C is inserted and B' is updated.
                var insert = entities.Distinct().Except(database).Select(item => ProjectForAdd(item)).ToArray();
                var update = entities.Distinct().Intersect(database).Select(item => ProjectForAdd(item)).ToArray();

                if (insert.Any()) this.Connection.InsertAll(insert, true);
                if (update.Any()) this.Connection.UpdateAll(update, true);

                // Continuing the example, replace is [B] and complete is [C], so B is swapped for
                // B' and C is appended, leaving {A, B', C}.
                var replace = database.Where(entities.Contains).ToArray();
                var complete = entities.Except(replace).ToArray();
                if (replace.Any())
                {
                    foreach (var item in replace)
                    {
                        // Matches by Id rather than Equals; throws InvalidOperationException when
                        // an equal cached item has no entity with the same Id.
                        var src = entities.FirstOrDefault(x => Object.Equals(x.Id, item.Id));
                        if (src == null) throw new InvalidOperationException("cannot find replacement");
                        TempExtensions.ReplaceItem(liveDatabase, item, src);
                    }
                }
                if (complete.Any())
                {
                    liveDatabase.AddRange(complete);
                }
            }
        }

        /// <summary>Returns all the elements of the collection that match the criteria.</summary>
        /// <param name="criteria">The criteria to apply to the collection.</param>
        /// <returns>The matched criteria.</returns>
        public IEnumerable<T> GetList(Func<IQueryable<T>, IQueryable<T>> criteria)
            => AsyncHelper.RunSynchronously(() => this.GetListAsync(criteria));

        public async Task<IEnumerable<T>> GetListAsync(Func<IQueryable<T>, IQueryable<T>> criteria)
        {
            // Filters a copy with LINQ to Objects; a null criteria returns every cached item.
            var database = (await this.ReadDatabase()).ToList().AsQueryable();
            if (criteria == null) return database;
            return criteria(database);
        }

        /// <summary>Returns all the elements of the collection that match the criteria.</summary>
        /// <param name="criteria">The criteria to apply to the collection.</param>
        /// <returns>The matched criteria.</returns>
        public IEnumerable<TProjection> GetProjectedList<TProjection>(Func<IQueryable<T>, IQueryable<TProjection>> criteria)
          => AsyncHelper.RunSynchronously(() => this.GetProjectedListAsync(criteria));

        public async Task<IEnumerable<TProjection>> GetProjectedListAsync<TProjection>(Func<IQueryable<T>, IQueryable<TProjection>> criteria)
        {
            // Unlike the overloads above, a null criteria is rejected, because there is nothing to
            // project with.
            if (criteria == null) throw new ArgumentNullException(nameof(criteria));
            var database = (await this.ReadDatabase()).ToList().AsQueryable();
            return criteria(database);
        }

        /// <summary>Returns all the elements of the collection that match the criteria.</summary>
        /// <param name="criteria">The criteria to apply to the collection.</param>
        /// <returns>The matched criteria.</returns>
        public IEnumerable<T> GetList(Expression<Func<T, bool>> criteria = null)
            => AsyncHelper.RunSynchronously(() => this.GetListAsync(criteria));

        public async Task<IEnumerable<T>> GetListAsync(Expression<Func<T, bool>> criteria = null)
        {
            var database = (await this.ReadDatabase()).ToList().AsQueryable();
            if (criteria == null) return database;
            return database.Where(criteria);
        }

        /// <summary>Delete the given entities.</summary>
        /// <param name="entities">Entities to delete.</param>
        public void Remove(params T[] entities) => AsyncHelper.RunSynchronously(() => this.RemoveAsync(entities));

        /// <summary>
        /// One throttle per repository, shared by every RemoveAsync call, so later removals wait
        /// for a running cache pass.
        /// </summary>
        private readonly ThrottledAction _removeThrottle = new ThrottledAction();

        public async Task RemoveAsync(params T[] entities)
        {
            var db = await this.GetDatabase();
            async Task UpdateCache()
            {
                // A second cache pass that drops any of the given entities still present, by T's
                // equality.
                var replace = entities.Where(db.Contains).ToArray();
                if (replace.Any())
                {
                    db?.RemoveAll(replace.Contains);
                }
            }

            void DoRemove()
            {
                // A null array means remove everything: all rows are deleted and the cache is
                // cleared.
                if (entities == null)
                {
                    lock (this._modifyLock)
                    {
                        if (typeof(IUniqueIdentityModel).IsAssignableFrom(typeof(T)))
                        {
                            this.Connection.DeleteAll<UniqueIdentityModelDocument<T>>();
                        }
                        else
                        {
                            this.Connection.DeleteAll<IdentityModelDocument<T>>();
                        }
                        db?.Clear();
                    }
                }
                else
                {
                    foreach (var item in entities.ToArray())
                    {
                        lock (this._modifyLock)
                        {
                            // Deletes by primary key: Identifier for unique models, otherwise Id.
                            if (item is IUniqueIdentityModel u) this.Connection.Delete<UniqueIdentityModelDocument<T>>(u.Identifier);
                            else if (item is IIdentityModel i) this.Connection.Delete<IdentityModelDocument<T>>(i.Id);

                            db?.RemoveAll(entities.ToArray().Contains);
                        }
                    }
                }
            }

            DoRemove();

            // Up to five entities: the cache pass runs at once and is awaited. More than five: it
            // waits 1000 ms after the latest request and the caller does not wait for it.
            var tolerance = TimeSpan.Zero;
            if (entities?.Length > 5)
            {
                tolerance = TimeSpan.FromMilliseconds(1000);
            }

            if (!entities.NullOrEmpty())
            {
                // For a null or empty array the extra pass is skipped.
                var throttled = this._removeThrottle.Throttle(UpdateCache, tolerance);
                if (tolerance == TimeSpan.Zero) await throttled;
            }
        }

        /// <summary>Dispose the represented resources.</summary>
        public void Dispose()
        {
            // Closes the connections held in the map; the static cache is left as it is.
            foreach (var connection in this._connectionsByUser.Values)
            {
                connection?.Close();
                connection?.Dispose();
            }
            _connectionsByUser.Clear();
        }

        /// <summary>Get an item by its Id field.</summary>
        /// <param name="id">The object representing the identity.</param>
        /// <returns>The item or default(T).</returns>
        public async Task<T> GetByIdAsync(object id)
        {
            // if no id, return null
            if (id == null) return default(T);

            // asynchronously get the items
            var items = (await this.ReadDatabase()).AsQueryable();

            // create parameter for the item
            var p = Expression.Parameter(typeof(T), "x");

            // create expression:
            // x => ((IIdentityModel)x).ID == id.ToString()
            var expression = Expression.Lambda<Func<T, bool>>(
                Expression.Equal(Expression.Call(Expression.Property(Expression.Convert(p, typeof(IIdentityModel)), "Id"), typeof(object).GetMethod(nameof(object.ToString), new Type[] { }), new Expression[] { }), Expression.Call(Expression.Property(Expression.Constant(new { id }), nameof(id)), typeof(object).GetMethod(nameof(object.ToString), new Type[] { }), new Expression[] { })),
                new ParameterExpression[] { p });
            // execute the expression
            return items.FirstOrDefault(expression);
        }

        /// <summary>Get an item by its Id field.</summary>
        /// <param name="id">The object representing the identity.</param>
        /// <returns>The item or default(T).</returns>
        public T GetById(object id)
            => AsyncHelper.RunSynchronously(() => this.GetByIdAsync(id));

        /// <summary>
        /// Finds the item as GetByIdAsync does, then compiles and runs the projection on it;
        /// returns default when nothing matches.
        /// </summary>
        public async Task<TDestination> GetByIdAsync<TDestination>(object id, Expression<Func<T, TDestination>> projection)
        {
            var item = await this.GetByIdAsync(id);
            if (item == null) return default(TDestination);
            return projection.Compile().Invoke(item);
        }
        public TDestination GetById<TDestination>(object id, Expression<Func<T, TDestination>> projection)
            => AsyncHelper.RunSynchronously(() => this.GetByIdAsync(id, projection));


        /// <summary>
        /// Delays an action until a quiet period has passed since the most recent request; it runs
        /// later but still runs once per call.
        /// </summary>
        private class ThrottledAction
        {
            private DateTime? _lastRequest;
            private Task _executing;

            /// <summary>
            /// Waits for any running action, then polls every 50 ms until tolerance has passed
            /// since the latest request. With tolerance 1000 ms and calls at 0 ms and 400 ms, both
            /// run at about 1400 ms; with zero tolerance it runs at once.
            /// </summary>
            public async Task Throttle(Func<Task> action, TimeSpan tolerance)
            {
                _lastRequest = DateTime.Now;
                if (_executing != null) await _executing;
                while(DateTime.Now.Subtract(_lastRequest.Value) < tolerance) await Task.Delay(50);
                try
                {
                    _executing = action();
                    await _executing;
                }
                finally
                {
                    _executing = null;
                }
            }
        }
    }
}
