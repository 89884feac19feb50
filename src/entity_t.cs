/*
 * Base for game objects: init() marks them active and registers them; subclasses supply dispose,
 * update and on_hit.
 */
using Sce.PlayStation.Core;

namespace game
{
public abstract class entity_t
{
	public void init()
	{
		active = true;
		entity_man_t.g.add_entity(this);
	}

	public bool is_active()
	{
		return active;
	}
	public abstract void dispose();
	public abstract void update();
	public abstract void on_hit(coll_t coll, coll_t ocoll);
	protected bool active;
}

}
