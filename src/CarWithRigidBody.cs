/// <summary>
/// The same car, for the pool of cars that carry a rigidbody.
/// </summary>
public class CarWithRigidBody : Car {
}
