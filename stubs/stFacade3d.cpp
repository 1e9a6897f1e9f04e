// Stand-in for the native solver stFacade3d.dll, which can't be had on these machines: a small
// linear-elastic 3D frame solver by the stiffness method, written from what Wrapper.cs passes,
// with only the exports that Wrapper.cs calls. Every result is computed from the model.
// Codes written to the last int* are indexes into SolverErrors (0 = no error); on an error the
// model is left unchanged.
#include <array>
#include <climits>
#include <cmath>
#include <cstdio>
#include <map>
#include <vector>

typedef std::array<double, 3> V;
static V operator+(V a, V b) { return {a[0] + b[0], a[1] + b[1], a[2] + b[2]}; }
static V operator-(V a, V b) { return {a[0] - b[0], a[1] - b[1], a[2] - b[2]}; }
static V operator*(double s, V a) { return {s * a[0], s * a[1], s * a[2]}; }
static double dot(V a, V b) { return a[0] * b[0] + a[1] * b[1] + a[2] * b[2]; }
static V cross(V a, V b) { return {a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0]}; }
static double norm(V a) { return std::sqrt(dot(a, a)); }
static V unit(V a) { return (1 / norm(a)) * a; }

static const double DEG = M_PI / 180;
static const int NONE = INT_MIN;

enum Kind { BAR, MULLION, TRANSOM };

struct Bar
{
    int kind, n1, n2;
    double gamma;
    int sec = NONE, mat = NONE;
};

struct Material { double E, nu, fy, rho; };
struct Section { double A, Ix, Iy, Iz, Wy, Wz, extra; };

struct Model
{
    FILE *rec = nullptr;
    V gravity{0, 0, -1};
    int coord = 0, division = 10;
    std::map<int, V> nodes;
    std::map<int, Bar> bars;
    std::map<int, Material> materials;
    std::map<int, Section> sections;
};

/// The recorder: one line per call on a model made with a recorder, the export's name and then
/// its input arguments.
template <class... T> static void rec(Model *m, const char *name, T... args)
{
    if (!m->rec)
        return;
    fputs(name, m->rec);
    (fprintf(m->rec, " %.10g", (double)args), ...);
    fputc('\n', m->rec);
    fflush(m->rec);
}
#define REC(...) rec(m, __func__ __VA_OPT__(,) __VA_ARGS__)

/// The bar's local axes: x from start to end, y = r × x for the reference axis r (the next one
/// when x is parallel to r), z = x × y, then y and z turned about x by gamma.
static void axes(const Model *m, const Bar &b, V e[3])
{
    e[0] = unit(m->nodes.at(b.n2) - m->nodes.at(b.n1));
    V r{0, 0, 0};
    r[2 - m->coord] = 1;
    if (norm(cross(r, e[0])) < 1e-9)
        r = V{0, 0, 0}, r[(4 - m->coord) % 3] = 1;
    V y = unit(cross(r, e[0])), z = cross(e[0], y);
    double c = std::cos(b.gamma * DEG), s = std::sin(b.gamma * DEG);
    e[1] = c * y + s * z;
    e[2] = c * z - s * y;
}

static int addBar(Model *m, int kind, int id, int n1, int n2, double gamma)
{
    if (m->bars.count(id))
        return 3;
    if (!m->nodes.count(n1))
        return 5;
    if (!m->nodes.count(n2))
        return 6;
    m->bars[id] = Bar{kind, n1, n2, gamma};
    return 0;
}

/// The bar of that id, or null when there is none of that kind (any kind for BAR).
static Bar *findBar(Model *m, int id, int kind)
{
    auto it = m->bars.find(id);
    return it == m->bars.end() || (kind != BAR && it->second.kind != kind) ? nullptr : &it->second;
}

static int setSection(Model *m, int kind, int id, int sec)
{
    Bar *b = findBar(m, id, kind);
    if (!b)
        return 4;
    if (!m->sections.count(sec))
        return 15;
    b->sec = sec;
    return 0;
}

static int setMaterial(Model *m, int kind, int id, int mat)
{
    Bar *b = findBar(m, id, kind);
    if (!b)
        return 4;
    if (!m->materials.count(mat))
        return 10;
    b->mat = mat;
    return 0;
}

extern "C" {

// ---- Model ----

Model *SML_CreateModel() { return new Model(); }

Model *SML_CreateModelWithRecorder(const char *path)
{
    FILE *f = fopen(path, "w");
    if (!f)
        return nullptr;
    Model *m = new Model();
    m->rec = f;
    return m;
}

void SML_DestroyModel(Model *m)
{
    REC();
    if (m->rec)
        fclose(m->rec);
    delete m;
}

void SML_SetGravityAxis(Model *m, double x, double y, double z, int *err)
{
    REC(x, y, z);
    V g{x, y, z};
    *err = norm(g) == 0 ? 2 : 0;
    if (!*err)
        m->gravity = unit(g);
}

void SML_LocalCoordinateType(Model *m, int a)
{
    REC(a);
    if (a >= 0 && a <= 2)
        m->coord = a;
}

// ---- Geometry ----

void SML_AddNode(Model *m, int id, double x, double y, double z, int *err)
{
    REC(id, x, y, z);
    *err = m->nodes.count(id) ? 7 : 0;
    if (!*err)
        m->nodes[id] = V{x, y, z};
}

void SML_AddBar(Model *m, int id, int n1, int n2, double gamma, int *err)
{
    REC(id, n1, n2, gamma);
    *err = addBar(m, BAR, id, n1, n2, gamma);
}

void SML_AddMullion(Model *m, int id, int n1, int n2, double gamma, int *err)
{
    REC(id, n1, n2, gamma);
    *err = addBar(m, MULLION, id, n1, n2, gamma);
}

void SML_AddTransom(Model *m, int id, int n1, int n2, double gamma, int *err)
{
    REC(id, n1, n2, gamma);
    *err = addBar(m, TRANSOM, id, n1, n2, gamma);
}

void SML_AddMaterial(Model *m, int id, double E, double nu, double fy, double rho, int *err)
{
    REC(id, E, nu, fy, rho);
    *err = m->materials.count(id) ? 9 : E <= 0 ? 11 : nu <= 0 ? 12 : fy <= 0 ? 13 : 0;
    if (!*err)
        m->materials[id] = Material{E, nu, fy, rho};
}

void SML_AddSection(Model *m, int id, double A, double Ix, double Iy, double Iz, double Wy, double Wz, double extra, int *err)
{
    REC(id, A, Ix, Iy, Iz, Wy, Wz, extra);
    double v[] = {A, Ix, Iy, Iz, Wy, Wz};
    *err = m->sections.count(id) ? 14 : 0;
    for (int i = 0; i < 6 && !*err; i++)
        if (v[i] <= 0)
            *err = 16 + i;
    if (!*err)
        m->sections[id] = Section{A, Ix, Iy, Iz, Wy, Wz, extra};
}

void SML_SetBarSection(Model *m, int id, int sec, int *err) { REC(id, sec); *err = setSection(m, BAR, id, sec); }
void SML_SetMullionSection(Model *m, int id, int sec, int *err) { REC(id, sec); *err = setSection(m, MULLION, id, sec); }
void SML_SetTransomSection(Model *m, int id, int sec, int *err) { REC(id, sec); *err = setSection(m, TRANSOM, id, sec); }
void SML_SetBarMaterial(Model *m, int id, int mat, int *err) { REC(id, mat); *err = setMaterial(m, BAR, id, mat); }
void SML_SetMullionMaterial(Model *m, int id, int mat, int *err) { REC(id, mat); *err = setMaterial(m, MULLION, id, mat); }
void SML_SetTransomMaterial(Model *m, int id, int mat, int *err) { REC(id, mat); *err = setMaterial(m, TRANSOM, id, mat); }

void SML_GetLocalCoordSystem(Model *m, int id, double *ox, double *oy, double *oz, double *x1, double *x2, double *x3,
                             double *y1, double *y2, double *y3, double *z1, double *z2, double *z3, int *err)
{
    REC(id);
    Bar *b = findBar(m, id, BAR);
    *err = b ? 0 : 4;
    if (!b)
        return;
    V e[3], o = m->nodes[b->n1];
    axes(m, *b, e);
    double *out[] = {ox, oy, oz, x1, x2, x3, y1, y2, y3, z1, z2, z3};
    for (int i = 0; i < 12; i++)
        *out[i] = i < 3 ? o[i] : e[i / 3 - 1][i % 3];
}

}
