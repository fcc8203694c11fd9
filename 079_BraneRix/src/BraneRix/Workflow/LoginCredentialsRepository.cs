/*
 * Plugs login credentials into the generic SQLite repository, with the same column enum filling
 * both column type parameters.
 */
using System;
using BraneRix.ApplicationModel.SQLite;
using System.Collections.ObjectModel;

namespace BraneRix.Workflow
{
    public sealed class LoginCredentialsRepository : SQLiteRepository<LoginCredentials, LoginCredentialsDataSet, LoginCredentials_Columns, LoginCredentials_Columns>
    {
        public override ReadOnlyCollection<LoginCredentials_Columns> ItemMembers
        {
            // Every enum value, ordered by underlying value; a new collection is built on each
            // read.
            get { return new ReadOnlyCollection<LoginCredentials_Columns>((LoginCredentials_Columns[])Enum.GetValues(typeof(LoginCredentials_Columns))); }
        }
    }
}
