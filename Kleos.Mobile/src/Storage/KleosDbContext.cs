/*
 * Entity Framework Core context over a local SQLite file that holds Translation rows. The
 * constructor sets up the native SQLite provider and then calls EnsureCreated, so the schema
 * exists before first use. OnConfiguring puts the file in the app data directory, and
 * OnModelCreating maps the table, key, index, column lengths and the converted dictionary.
 */
using Kleos.Mobile.Extensions;
using Kleos.Mobile.Storage.Entities;
using Microsoft.EntityFrameworkCore;
using SQLitePCL;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using System.Text.Json;
using Xamarin.Essentials;

namespace Kleos.Mobile.Storage
{
    public class KleosDbContext : DbContext
    {
        public DbSet<Translation> Translations { get; set; }
        public KleosDbContext()
        {
            // Must run before EnsureCreated on the next line, because that call opens a SQLite
            // connection.
            Batteries_V2.Init();
            Database.EnsureCreated();
        }
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            string dbPath = System.IO.Path.Combine(FileSystem.AppDataDirectory, "kleos.db3");
            optionsBuilder.UseSqlite($"Filename={dbPath}");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            modelBuilder.Entity<Translation>(builder =>
            {
                builder.ToTable("Translations");

                builder.HasKey(t => t.Id);
                builder.Property(t => t.Id).ValueGeneratedOnAdd();

                // Non-unique composite index for lookups by country and culture, so duplicate
                // pairs are allowed.
                builder.HasIndex(t => new { t.Country, t.Culture });

                builder.Property(t => t.Country).HasMaxLength(10);
                builder.Property(t => t.Culture).HasMaxLength(10);
                builder.Property(t => t.Fingerprint).HasMaxLength(512);

                // A Dictionary has no SQLite column type, so it needs a value conversion, which
                // HasJsonConversion supplies.
                builder.Property(t => t.Resources).HasJsonConversion();
            });
        }
    }
}
