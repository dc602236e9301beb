// Stand-in for the FarseerGames.FarseerPhysics library: the factories through which the game creates
// bodies, geoms, joints, springs and chains; each one adds what it makes to the given simulator.
using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        private static readonly BodyFactory instance = new BodyFactory();
        public static BodyFactory Instance { get { return instance; } }

        /// <summary>A body whose origin is the centroid of the polygon.</summary>
        public Body CreatePolygonBody(PhysicsSimulator physicsSimulator, Vertices vertices, float mass)
        {
            return physicsSimulator.Add(new Body(physicsSimulator, mass, mass * vertices.GetUnitInertia()));
        }

        public Body CreateCircleBody(PhysicsSimulator physicsSimulator, float radius, float mass)
        {
            return physicsSimulator.Add(new Body(physicsSimulator, mass, mass * radius * radius / 2));
        }

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            return physicsSimulator.Add(new Body(physicsSimulator, mass, mass * (width * width + height * height) / 12));
        }
    }

    public class GeomFactory
    {
        private static readonly GeomFactory instance = new GeomFactory();
        public static GeomFactory Instance { get { return instance; } }

        /// <summary>The polygon, moved so that its centroid sits on the body's origin.</summary>
        public Geom CreatePolygonGeom(PhysicsSimulator physicsSimulator, Body body, Vertices vertices, float collisionGridCellSize)
        {
            Vector2 centroid = vertices.GetCentroid();
            Vertices local = new Vertices();
            foreach (Vector2 v in vertices)
                local.Add(v - centroid);
            return physicsSimulator.Add(new Geom(body, local));
        }

        /// <summary>A "circle": a regular polygon with the given number of edges.</summary>
        public Geom CreateCircleGeom(PhysicsSimulator physicsSimulator, Body body, float radius, int edgeCount)
        {
            Vertices local = new Vertices();
            for (int i = 0; i < edgeCount; i++)
            {
                float angle = MathHelper.TwoPi * i / edgeCount;
                local.Add(new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * radius);
            }
            return physicsSimulator.Add(new Geom(body, local));
        }

        /// <summary>A rectangle centred on the body-local offset, turned by rotationOffset.</summary>
        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height, Vector2 offset, float rotationOffset)
        {
            Vertices local = new Vertices();
            local.Add(new Vector2(-width / 2, -height / 2));
            local.Add(new Vector2(width / 2, -height / 2));
            local.Add(new Vector2(width / 2, height / 2));
            local.Add(new Vector2(-width / 2, height / 2));
            return physicsSimulator.Add(new Geom(body, Place(local, Vector2.Zero, offset, rotationOffset)));
        }

        /// <summary>A copy of the source geom's shape and surface properties at a new offset (which replaces the source's).</summary>
        public Geom CreateGeom(PhysicsSimulator physicsSimulator, Body body, Geom geometry, Vector2 offset, float rotationOffset)
        {
            Geom geom = new Geom(body, Place(geometry.localVertices, geometry.localVertices.GetCentroid(), offset, rotationOffset));
            geom.RestitutionCoefficient = geometry.RestitutionCoefficient;
            geom.FrictionCoefficient = geometry.FrictionCoefficient;
            geom.CollisionGroup = geometry.CollisionGroup;
            return physicsSimulator.Add(geom);
        }

        private static Vertices Place(Vertices source, Vector2 centre, Vector2 offset, float rotation)
        {
            Matrix transform = Matrix.CreateRotationZ(rotation);
            Vertices placed = new Vertices();
            foreach (Vector2 v in source)
                placed.Add(Vector2.Transform(v - centre, transform) + offset);
            return placed;
        }
    }

    public class JointFactory
    {
        private static readonly JointFactory instance = new JointFactory();
        public static JointFactory Instance { get { return instance; } }

        /// <summary>Keeps the world anchor on both bodies together; rotation stays free.</summary>
        public void CreateRevoluteJoint(PhysicsSimulator physicsSimulator, Body body1, Body body2, Vector2 anchor)
        {
            physicsSimulator.Add(new Joint { kind = Joint.Kind.Revolute, body1 = body1, body2 = body2, anchor1 = ToLocal(body1, anchor), anchor2 = ToLocal(body2, anchor) });
        }

        /// <summary>Keeps the rotation of body2 relative to body1 between min and max.</summary>
        public void CreateAngleLimitJoint(PhysicsSimulator physicsSimulator, Body body1, Body body2, float min, float max)
        {
            physicsSimulator.Add(new Joint { kind = Joint.Kind.AngleLimit, body1 = body1, body2 = body2, min = min, max = max });
        }

        /// <summary>Pins a point of the body to the world; rotation stays free.</summary>
        public void CreateFixedRevoluteJoint(PhysicsSimulator physicsSimulator, Body body, Vector2 anchor)
        {
            physicsSimulator.Add(new Joint { kind = Joint.Kind.FixedRevolute, body2 = body, anchor1 = anchor, anchor2 = ToLocal(body, anchor) });
        }

        /// <summary>Keeps the two body-local anchors at their distance at creation.</summary>
        public PinJoint CreatePinJoint(PhysicsSimulator physicsSimulator, Body body1, Vector2 anchor1, Body body2, Vector2 anchor2)
        {
            Joint joint = new Joint { kind = Joint.Kind.Pin, body1 = body1, body2 = body2, anchor1 = anchor1, anchor2 = anchor2 };
            joint.distance = Vector2.Distance(body1.ToWorld(anchor1), body2.ToWorld(anchor2));
            physicsSimulator.Add(joint);
            return new PinJoint(joint);
        }

        private static Vector2 ToLocal(Body body, Vector2 world)
        {
            return Vector2.Transform(world - body.Position, Matrix.CreateRotationZ(-body.Rotation));
        }
    }

    public class SpringFactory
    {
        private static readonly SpringFactory instance = new SpringFactory();
        public static SpringFactory Instance { get { return instance; } }

        public LinearSpring CreateLinearSpring(PhysicsSimulator physicsSimulator, Body body1, Vector2 anchor1, Body body2, Vector2 anchor2, float springConstant, float dampingConstant)
        {
            LinearSpring spring = new LinearSpring(body1, anchor1, body2, anchor2, springConstant, dampingConstant);
            physicsSimulator.Add(spring);
            return spring;
        }
    }

    public class ComplexFactory
    {
        private static readonly ComplexFactory instance = new ComplexFactory();
        public static ComplexFactory Instance { get { return instance; } }

        /// <summary>
        /// A chain of link bodies from start to end, each link jointed to the next at their meeting point.
        /// </summary>
        public Path CreateChain(PhysicsSimulator physicsSimulator, Vector2 start, Vector2 end, int links, float linkMass, int collisionGroup, LinkType type)
        {
            Path path = new Path { simulator = physicsSimulator, collisionGroup = collisionGroup };
            Vector2 step = (end - start) / links;
            path.linkWidth = Math.Max(step.Length() / 4, 1);
            path.linkHeight = Math.Max(step.Length(), 1);
            for (int i = 0; i < links; i++)
            {
                Body body = BodyFactory.Instance.CreateRectangleBody(physicsSimulator, path.linkWidth, path.linkHeight, linkMass);
                body.Position = start + step * (i + 0.5f);
                body.Rotation = (float)Math.Atan2(step.X, -step.Y);
                if (i > 0)
                    JointFactory.Instance.CreateRevoluteJoint(physicsSimulator, path.Bodies[i - 1], body, start + step * i);
                path.Bodies.Add(body);
            }
            return path;
        }
    }
}
