/*
 * Stores an object as a SQLite row whose Content column holds the object's JSON. Item deserializes
 * Content the first time it is read, and setting Item serializes the object into Content. Two
 * subclasses add a primary key, either a string or a Guid. The key follows the identity of the
 * wrapped item when the item implements the identity interfaces and otherwise keeps a newly
 * generated GUID.
 */
using System;

using Newtonsoft.Json;

using SQLite;

namespace Common.Services
{
    public class DocumentBase<T>
    {
        /// <summary>
        /// The serialized <see cref="Item"/>.
        /// </summary>
        /// <seealso cref="Item"/>
        /// <seealso cref="SqliteRepositorySettings.SerializerSettings"/>
        public string Content { get; set; }

        #region IPersistent

        /// <summary>
        ///     The actual object for which we want to store data. 
        /// </summary>
        [Ignore]
        public virtual T Item
        {
            get
            {
                // The value is cached only when it is non-null, so JSON that deserializes to null
                // is parsed again on every read.
                if(_item == null && Content != null)
                {

                    // This uses JsonConvert's default settings, not
                    // SqliteRepositorySettings.SerializerSettings.
                    _item = JsonConvert.DeserializeObject<T>(Content);
                }
                return _item;
            }
            set
            {
                // Setting null stores the text "null", which a later read turns back into null.
                Content = JsonConvert.SerializeObject(value, SqliteRepositorySettings.SerializerSettings);
                _item = value;
            }
        }
        #endregion IPersistent

        #region Fields
        private T _item;

        #endregion Fields

    }

    public class IdentityModelDocument<T> : DocumentBase<T>
    {
        #region Properties

        [PrimaryKey]
        public string Id
        {
            get
            {
                // A non-null Id on the item wins and is copied into _id; otherwise the last stored
                // or generated value is returned.
                if(Item is Data.IIdentityModel im && im.Id != null) _id = im.Id.ToString();
                return _id;
            }
            set
            {
                // The int case is checked first, so "42" sets Id to 42, and a non-numeric value
                // such as a GUID string makes int.Parse throw before _id changes.
                if(Item is Data.IIdentityModel<int> imi) imi.Id = int.Parse(value);
                else if(Item is Data.IIdentityModel im) im.Id = value;
                // Content follows the item's new identity.
                if(Item != null) base.Item = Item;
                _id = value;
            }
        }
        #endregion Properties

        #region Fields

        /// <summary>
        /// Each instance starts with its own GUID text, which stays the key when the item has no
        /// Id.
        /// </summary>
        private string _id = Guid.NewGuid().ToString();
        #endregion Fields
    }

    public class UniqueIdentityModelDocument<T> : DocumentBase<T>
    {
        #region Properties

        [PrimaryKey]
        public Guid Id
        {
            get
            {
                // Identifier always wins over the stored value when the item implements the
                // interface.
                if(Item is Data.IUniqueIdentityModel im) _id = im.Identifier;
                return _id;
            }
            set
            {
                // A new Identifier is written into Content too, so the stored JSON keeps it.
                if(Item is Data.IUniqueIdentityModel im && im.Identifier != value) { im.Identifier = value; base.Item = Item; }
                _id = value;
            }
        }
        #endregion Properties

        #region IPersistent

        [Ignore]
        public override T Item
        {
            get { return base.Item; }
            set
            {
                base.Item = value;
                // Copies the item's Identifier into the key; the Id setter writes the same value
                // back to the item.
                if(value is Data.IUniqueIdentityModel im) Id = im.Identifier;
            }
        }
        #endregion IPersistent

        #region Fields

        /// <summary>
        /// Default key for documents whose item has no Identifier.
        /// </summary>
        private Guid _id = Guid.NewGuid();
        #endregion Fields

    }
}
