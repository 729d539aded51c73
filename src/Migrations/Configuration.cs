/*
 * Sets up Entity Framework code-first migrations for DiplomContext, with automatic migrations off
 * and an empty seed step.
 */
namespace Diploma.Migrations
{
	using Diploma.Model;
	using System.Data.Entity;
	using System.Data.Entity.Migrations;

	internal sealed class Configuration : DbMigrationsConfiguration<DiplomContext>
	{
		public Configuration()
		{
			// Schema changes are applied only through explicit migration classes, never inferred
			// from model changes.
			AutomaticMigrationsEnabled = false;
		}

		protected override void Seed(DiplomContext context)
		{
		}
	}
}
